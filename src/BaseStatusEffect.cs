using UnityEngine;
using System.Collections;

/// <summary>
/// Base for status effects added to a character. The effect removes itself once duration has run,
/// so a subclass undoes its work in OnDisable.
/// </summary>
public class BaseStatusEffect : MonoBehaviour
{
    public float duration = 5f;

    protected CharacterStats stats;
    protected Combat combat;

    float startTime;

    /// <summary>
    /// Share of the duration that has run: 0 when added, 1 or more once it has run out.
    /// </summary>
    public float durationPercentage
    {
        get { return (Time.time - startTime) / duration; }
    }

    // Awake, since the subclasses declare their own Start and read stats and combat there.
    void Awake()
    {
        stats = GetComponent<CharacterStats>();
        combat = GetComponent<Combat>();
        startTime = Time.time;
        StartCoroutine(EndAfterDuration());
    }

    // Checked every frame, so a duration set after the effect is added still counts.
    IEnumerator EndAfterDuration()
    {
        while (durationPercentage < 1)
        {
            yield return null;
        }
        Destroy(this);
    }

    protected virtual void OnDisable()
    {
    }
}
