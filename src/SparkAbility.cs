/*
 * Melee spark attack. The caster moves to the target and back; at the midpoint an effect spawns on
 * the target, which shakes and then takes attack minus defence, adjusted for type. OnComplete runs
 * once from the shake's completion; the movement's own completion callback is empty.
 */
using UnityEngine;

public class SparkAbility : Ability
{
    [SerializeField] private GameObject sparkEffect;

    public override void Initialise()
    {
    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        caster.Animate.MoveToAndBack(target.transform, 4, 1,
        OnIntermediate: () =>
        {
        GameObject went = GameObject.Instantiate(sparkEffect, target.transform.position, Quaternion.identity);

            target.Animate.Shake(
           shakeAmount: 1,
           milliseconds: 3,
           speed: 2,
          OnComplete: () =>
          {
              // With attack 12 and defence 3 this gives 9. A primary match makes it 27, and Damage
              // then removes 27 - 3 = 24 health.
              int totalDamage = caster.Data.attack - target.Data.defense;
              totalDamage = this.CalculateDamage(totalDamage, target);

              target.Damage(totalDamage);
              if (OnComplete != null)
              {
                      OnComplete();
                      OnComplete = null;
              }
              GameObject.Destroy(went);
          });
        },
        OnComplete: () =>
        {
        });
    }
}
