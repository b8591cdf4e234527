/*
 * Rock attack. A rock effect spawns on the caster, shakes with it and rises liftHeight units along
 * the caster's up axis, then flies from there to the target's position. On arrival the rock is
 * destroyed and the target shakes. Damage of twice attack minus defence, adjusted for type, is
 * then applied before OnComplete runs once.
 */
using UnityEngine;

public class RockThrowAbility : Ability
{
    [SerializeField] private GameObject rockEffect;
    /// <summary>
    /// Rise height in world units along the caster's up axis; 32 unless set in the Inspector.
    /// </summary>
    [SerializeField] private float liftHeight = 32f;

    public override void Initialise()
    {
    }

    public override void Execute(Minion caster, Minion target, System.Action OnComplete)
    {
        GameObject rock = GameObject.Instantiate(rockEffect, caster.transform.position , Quaternion.identity);
        caster.Animate.Shake(1, 0.5f, 0.5f, null);
        rock.GetComponent<Animate>().Shake(1, 0.5f, 0.5f, null);

        Debug.Log(rock.transform.position);
        rock.GetComponent<Animate>().MoveTo(caster.transform.position + (caster.transform.up * liftHeight), 0.5f, () =>
        {
            Debug.Log(rock.transform.position);
            // The flight starts from wherever the rise ended, read inside this callback.
            rock.GetComponent<Animate>().MoveFromTo(rock.transform.position, target.transform.position, 5, () =>
                    {
                        GameObject.Destroy(rock);
                        target.Animate.Shake(
                       shakeAmount: 1,
                       milliseconds: 3,
                       speed: 2,
                      OnComplete: () =>
                      {
                          int totalDamage = caster.Data.attack * 2 - target.Data.defense;
                          totalDamage = this.CalculateDamage(totalDamage, target);

                          target.Damage(totalDamage);
                          if (OnComplete != null)
                          {
                              OnComplete();
                              // Cleared so that a repeated completion cannot pass the turn again.
                              OnComplete = null;
                          }
                      });
                    });
        });
    }
}
