/*
 * Scene form of one creature in battle. It holds its own copy of MinionData, shows that data's
 * mesh and material, and takes damage. The shake and lunge coroutines run only for minions with no
 * abilities; abilities animate through the Animate component instead. Both coroutines return the
 * minion to startPosition, which is captured in Awake. MinionTypes stores the primary and
 * secondary types that CalculateDamage checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Minion : MonoBehaviour
{
    public MinionData Data
    {
        get { return data; }

    }
    public Animate Animate
    {
        get { return minionAnimator; }
    }
    public Vector3 StartPosition
    {
        get { return startPosition; }
    }
    public MeshRenderer MeshRenderer
    {
        get
        {
            // GetComponent is called again on every access.
            return GetComponent<MeshRenderer>();
        }
    }
    public MeshFilter MeshFilter
    {
        get
        {
            return GetComponent<MeshFilter>();
        }
    }

    [SerializeField] private MinionData data;
    [SerializeField] private Animate minionAnimator;
    private Vector3 startPosition = Vector3.zero;

    private void Awake()
    {
        this.startPosition = this.transform.position;
    }

    /// <summary>
    /// Data copy constructor.
    /// </summary>
    /// <param name="data"></param>
    public void SetFrom(MinionData data)
    {
        this.MeshRenderer.material = data.Material;
        this.MeshFilter.mesh = data.mesh;
        // The data is rebuilt through MinionData's constructor, so Data is a separate object from
        // the argument.
        this.data = new MinionData(data);
    }

    /// <summary>
    /// Raw attack is passed to Damage, which still subtracts defence. The lunge plays only for
    /// minions without abilities.
    /// </summary>
    public void Attack(Minion other)
    {
        if (this.data.abilities.Count == 0)
        {
            StartCoroutine(GoTowards(other));
        }
        other.Damage(this.data.attack);
    }

    public void Damage(int damage)
    {

        // Defence is subtracted again here, and every hit costs at least 1.
        this.data.health -= Mathf.Max(1, damage - this.data.defense);
        // A hit of 3 against defence 5 still costs 1 health.
        if (this.data.abilities.Count == 0)
        {
            StartCoroutine(Shake());
        }
    }

    private IEnumerator Shake()
    {
        float timer = 0f;
        Vector3 currentPos = this.gameObject.transform.position;
        while (timer < 1f)
        {
            // insideUnitCircle is two-dimensional, so the jitter moves up to 0.5 units in x and y
            // only.
            Vector3 random = Random.insideUnitCircle * 0.5f;
            this.gameObject.transform.position = currentPos + random;
            // The timer advances at half speed, so the shake lasts about two seconds.
            timer += Time.deltaTime * 0.5f;
            yield return null;
        }
        // The shake ends at startPosition rather than at the position it began from.
        this.transform.position = startPosition;
    }

    private IEnumerator GoTowards(Minion other)
    {
        float timer = 0;
        this.transform.position = startPosition;

        Vector3 dir = other.transform.position - startPosition;
        // Target point is two units from the start position towards the other minion.
        Vector3 gotoPos = startPosition + dir.normalized * 2f;

        while (timer < 1f)
        {
            this.transform.position = Vector3.Lerp(startPosition, gotoPos, timer);
            // Each leg of the lunge takes about a quarter of a second.
            timer += Time.deltaTime * 4f;
            yield return null;
        }
        timer = 0f;
        while (timer < 1f)
        {
            this.transform.position = Vector3.Lerp(gotoPos, startPosition, timer);
            timer += Time.deltaTime * 4f;
            yield return null;
        }

        this.transform.position = startPosition;

    }

}

[System.Serializable]
public class MinionTypes
{
    public Types primary, secondary;
}
