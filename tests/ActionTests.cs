/*
 * Scene tests for damage boxes, generic action boxes and combat states. Each test builds objects,
 * activates them, advances the scene with Run and checks health, score, animator parameters or the
 * current combat state. The stub physics sends OnTriggerEnter only on the step a pair of unit-cube
 * colliders starts to overlap, so the tests move objects out of reach and back to get a fresh
 * contact.
 */
using UnityEngine;
using Xunit;

public class ActionTests : SceneTest
{
    [Fact]
    public void DamageBoxHurtsEachCharacterAtMostOncePerResetTime()
    {
        // Spikes stays at the origin, so the character touches it at x = 0.5 (gap 0.5 < 1) and is
        // clear of it at x = 5.
        GameObject spikes = Make("Spikes");
        spikes.AddComponent<BoxCollider>().isTrigger = true;
        spikes.AddComponent<StationaryMeleeConfig>().damage = 10;
        spikes.AddComponent<DamageBox>().resetTime = 1;
        GameObject character = Character("Walker", new Vector3(5, 0, 0));
        spikes.SetActive(true);
        character.SetActive(true);
        CharacterStats stats = character.GetComponent<CharacterStats>();

        // Enter, leave, enter, leave, 0.3 s apart: the two entries are 0.6 s apart, inside the 1 s
        // resetTime, so only the first deals its 10 damage.
        float[] positions = { 0.5f, 5, 0.5f, 5 };
        foreach (float x in positions)
        {
            character.transform.position = new Vector3(x, 0, 0);
            Run(0.3f);
        }
        Assert.Equal(90, stats.health);
        // The first hit is now 1.7 s old (four 0.3 s runs plus 0.5) and the character last stood
        // at x = 5, so re-entering makes a new contact that hits again.
        Run(0.5f);
        character.transform.position = new Vector3(0.5f, 0, 0);
        Run(Frame);
        Assert.Equal(80, stats.health);

        // A second character hit half a second later is kept for its own full resetTime.
        character.transform.position = new Vector3(5, 0, 0);
        GameObject other = Character("Other", new Vector3(0, 0, 5));
        other.SetActive(true);
        CharacterStats otherStats = other.GetComponent<CharacterStats>();
        // The other character's first hit lands about 0.5 s after the first character's latest
        // one. Its re-entry 0.6 s later is more than 1 s after that earlier hit, so being blocked
        // there shows the timer is kept per character.
        Run(0.5f);
        foreach (float z in positions)
        {
            other.transform.position = new Vector3(0, 0, z);
            Run(0.3f);
        }
        Assert.Equal(90, otherStats.health);
        other.transform.position = new Vector3(0, 0, 0.5f);
        Run(Frame);
        Assert.Equal(80, otherStats.health);
    }

    [Fact]
    public void GenericActionSendsItsMethodOnceToEachObjectWithTheTag()
    {
        Camera();
        GameObject giver = Character("Giver", Vector3.zero);
        GenericAction action = Make("Give", giver.transform).AddComponent<GenericAction>();
        action.actionId = 2;
        action.ActionBox = Make("GiveBox", action.transform);
        // With the giver unrotated at the origin the box sits at (0, 0, 1), overlapping both the
        // player at z = 1.5 and the untagged bystander at (0.5, 0, 1.5).
        action.ActionBox.transform.localPosition = new Vector3(0, 0, 1);
        action.ActionBox.AddComponent<BoxCollider>().isTrigger = true;
        GenericActionBox box = action.ActionBox.AddComponent<GenericActionBox>();
        box.methodName = "UpdateScore";
        box.hitTag = "Player";
        GameObject player = Character("Player", new Vector3(0, 0, 1.5f));
        player.tag = "Player";
        player.AddComponent<PlayerTestController>();
        PlayerScore score = Make("Score").AddComponent<PlayerScore>();
        score.player = player.GetComponent<PlayerTestController>();
        score.score = score.gameObject.AddComponent<UnityEngine.UI.Text>();
        score.lives = new GameObject[0];
        GameObject bystander = Character("Bystander", new Vector3(0.5f, 0, 1.5f));
        foreach (GameObject go in new[] { giver, player, score.gameObject, bystander }) go.SetActive(true);
        Run(Frame);

        Combat combat = giver.GetComponent<Combat>();
        combat.PerformAction(2);
        combat.EnableActionBox();
        Run(Frame);
        // Stepping out and back in gives the pair a second OnTriggerEnter, so the score check
        // expects neither that repeat contact nor the bystander to add anything.
        player.transform.position = new Vector3(5, 0, 0);
        Run(Frame);
        player.transform.position = new Vector3(0, 0, 1.5f);
        Run(Frame);

        Assert.Equal(5000, score.CurrentScore);
    }

    [Fact]
    public void AnimatorExOverridesTheClipAndAnimationEventsOpenAndCloseTheBox()
    {
        GameObject attacker = Character("Attacker", Vector3.zero);
        Animator animator = attacker.AddComponent<Animator>();
        AnimationEventForwarding events = attacker.AddComponent<AnimationEventForwarding>();
        MeleeConfig melee = attacker.GetComponentInChildren<MeleeConfig>();
        AnimationClip clip = new AnimationClip { name = "Slash", length = 1 };
        melee.animClip = clip;
        GameObject opponent = Character("Opponent", new Vector3(0, 0, 1.5f));
        attacker.SetActive(true);
        opponent.SetActive(true);
        Run(Frame);

        attacker.GetComponent<Combat>().PerformAction(1);
        // Right after PerformAction, with no frame run, the animator already holds an override
        // controller whose Normal slot is the melee clip.
        Assert.Same(clip, ((AnimatorOverrideController)animator.runtimeAnimatorController)["Normal"]);
        Assert.Equal((int)AttackTypes.NormalAttack, animator.GetInteger("AttackType"));
        // One frame later health is unchanged: the box waits for the animation event that opens
        // it.
        Run(Frame);
        Assert.Equal(100, opponent.GetComponent<CharacterStats>().health);

        events.EnableActionBox();
        Assert.True(melee.box.gameObject.activeSelf);
        Run(Frame);
        Assert.Equal(90, opponent.GetComponent<CharacterStats>().health);
        // A second enable followed by a single disable closes the box, so enables do not stack.
        events.EnableActionBox();
        events.DisableActionBox();
        Assert.False(melee.box.gameObject.activeSelf);
    }

    [Fact]
    public void ChargeAndParryStatesBehaveAsWritten()
    {
        GameObject fighter = Character("Fighter", Vector3.zero);
        Animator animator = fighter.AddComponent<Animator>();
        fighter.SetActive(true);
        Run(Frame);
        Combat combat = fighter.GetComponent<Combat>();

        combat.ChangeCombat(ChargeUp.Instance);
        Assert.Equal((int)AttackTypes.ChargingUp, animator.GetInteger("AttackType"));
        Assert.Equal(Time.realtimeSinceStartup, combat.timeSinceLastAttack);
        Run(1);
        combat.ChangeCombat(ChargeLoop.Instance);
        Assert.Equal((int)AttackTypes.ChargingLoop, animator.GetInteger("AttackType"));
        // ChargeLoop stamps the time on Enter, then ChargeUp's Exit clears it.
        Assert.Equal(0, combat.timeSinceLastAttack);
        Run(1);
        Assert.Same(ChargeLoop.Instance, combat.CFSM.CurrentState);

        // The push comes just before Parry; a second later the fighter is still at the origin.
        combat.ApplyForce(new Vector3(0, 0, 3));
        combat.ChangeCombat(Parry.Instance);
        Assert.True(animator.GetBool("hit"));
        Run(1);
        Assert.Same(Parry.Instance, combat.CFSM.CurrentState);
        Assert.Equal(Vector3.zero, fighter.transform.position);
        // Leaving Parry for CombatIdle clears the hit flag that Parry set.
        combat.ChangeCombat(CombatIdle.Instance);
        Assert.False(animator.GetBool("hit"));
    }
}
