/*
 * Fire-style attack. The caster shakes, then three effect copies appear at and around it, and
 * after half a second all three fly to the target. When the first one arrives the target shakes
 * and takes twice the caster's attack minus its defence, adjusted for type. OnComplete then runs
 * once and the three effects are destroyed.
 */
using UnityEngine;

public class EmberAbility : Ability
{
    [SerializeField] private GameObject emberEffect;
    /// <summary>
    /// Distance along the caster's up axis for the two outer effects, one above and one below.
    /// </summary>
    [SerializeField] private float seperation;

    public override void Initialise()
    {
    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        caster.Animate.Shake(
       shakeAmount: 1,
       milliseconds: 1,
       speed: 1,
      OnComplete: () =>
      {
          GameObject went = GameObject.Instantiate(emberEffect, caster.transform.position, Quaternion.identity);
          GameObject went2 = GameObject.Instantiate(emberEffect, caster.transform.position + (caster.transform.up * seperation), Quaternion.identity);
          GameObject went3 = GameObject.Instantiate(emberEffect, caster.transform.position - (caster.transform.up * seperation), Quaternion.identity);
          // The delay runs on the caster's Animate, so the effects hang in place for half a second
          // before moving.
          caster.Animate.WaitFor(0.5f, () =>
          {
              went2.GetComponent<Animate>().MoveTo(
                      target: target.transform,
                      speed: 5f,
                      OnComplete: null);
              went3.GetComponent<Animate>().MoveTo(
            target: target.transform,
            speed: 5f,
            OnComplete: null);
              // Only this effect's arrival triggers the hit; the other two are destroyed along
              // with it.
              went.GetComponent<Animate>().MoveTo(
                      target: target.transform,
                      speed: 5f,
                      OnComplete: () =>
                      {
                          target.Animate.Shake(
                        shakeAmount: 1,
                        milliseconds: 3,
                        speed: 2,
                       OnComplete: () =>
                       {
                           // With attack 10 and defence 4 this gives 16. Minion.Damage subtracts
                           // defence again, so a hit with no type bonus removes 12 health.
                           int totalDamage = caster.Data.attack * 2 - target.Data.defense;
                           totalDamage = this.CalculateDamage(totalDamage, target);

                           target.Damage(totalDamage);
                           if (OnComplete != null)
                           {
                               OnComplete();
                               // Cleared after the call so that a repeated completion cannot end
                               // the turn twice.
                               OnComplete = null;
                           }
                           GameObject.Destroy(went);
                           GameObject.Destroy(went2);
                           GameObject.Destroy(went3);
                       });
                      });
          });
      });
    }
}
