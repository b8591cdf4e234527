/*
 * Tackle attack, following the same move-and-back pattern but with a lighter, shorter shake on the
 * target. At the midpoint an effect spawns, and when the shake ends the target takes attack minus
 * defence, adjusted for type, then OnComplete runs once.
 */
using UnityEngine;

public class TackleAbility : Ability
{
    [SerializeField] private GameObject tackleEffect;

    public override void Initialise()
    {
    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        caster.Animate.MoveToAndBack(target.transform, 4, 1,
        OnIntermediate: () =>
        {
        GameObject went = GameObject.Instantiate(tackleEffect, target.transform.position, Quaternion.identity);

            target.Animate.Shake(
           shakeAmount: 0.5f,
           milliseconds: 0.5f,
           speed: 1,
          OnComplete: () =>
          {
              // With attack 10 and defence 2 this gives 8. A secondary-only match adds 4 to make
              // 12, and Damage removes 12 - 2 = 10 health.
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
