/*
 * Scene tests for the Combat component. Each test assigns the shared attacker and opponent fields,
 * activates both through Activate, drives actions with PerformAction and advances time with Run,
 * then checks health, stamina, combat state or the action chosen. The accessors read those fields,
 * so they must be assigned first. Reach follows the stub physics: a box touches a character when
 * every axis gap is under 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
    GameObject attacker;
    GameObject opponent;

    Combat AttackerCombat { get { return attacker.GetComponent<Combat>(); } }
    CharacterStats OpponentStats { get { return opponent.GetComponent<CharacterStats>(); } }

    void Swing()
    {
        AttackerCombat.PerformAction(1);
        Run(2 * Frame);
    }

    void Activate()
    {
        attacker.SetActive(true);
        opponent.SetActive(true);
        Run(Frame);
    }

    [Fact]
    public void MeleeHitLowersHealthPushesAndKillsButNeverHitsItsOwner()
    {
        // The asserts read the third Character argument as the hit's damage: 100 empties the
        // opponent in one health update and one death.
        attacker = Character("Attacker", Vector3.zero, 100);
        MeleeConfig melee = attacker.GetComponentInChildren<MeleeConfig>();
        melee.ForceToApply = new Vector3(0, 0, 5);
        // Half a unit ahead, the box overlaps the opponent at z = 1.2 (gap 0.7) and also the
        // attacker's own collider at the origin, which must not be hit.
        melee.GetComponentInChildren<AttackBox>().transform.localPosition = new Vector3(0, 0, 0.5f);
        opponent = Character("Opponent", new Vector3(0, 0, 1.2f));
        Activate();
        List<float> updates = new List<float>();
        int deaths = 0;
        OpponentStats.OnHealthUpdate += (health, max) => updates.Add(health);
        OpponentStats.OnDeath += () => deaths++;

        AttackerCombat.PerformAction(1);
        Run(0.5f);

        Assert.Equal(new List<float> { 0 }, updates);
        Assert.Equal(1, deaths);
        Assert.Equal(100, attacker.GetComponent<CharacterStats>().health);
        // The force of 5 along z carries the opponent from 1.2 to beyond 3.
        Assert.True(opponent.transform.position.z > 3);
    }

    [Fact]
    public void ComboChainsWithinItsWindowAndRestartsAfter()
    {
        attacker = Character("Attacker", Vector3.zero);
        MeleeConfig first = attacker.GetComponentInChildren<MeleeConfig>();
        MeleeConfig second = Melee(attacker.transform, 1, 10);
        first.NextAction = second;
        // Cooldown 0.1 and combo window 0.5: a press at 0.2 s is past the cooldown and inside the
        // window, so it moves on to NextAction.
        first.comboExpireTime = 0.5f;
        first.coolDownTime = second.coolDownTime = 0.1f;
        opponent = Character("Opponent", new Vector3(5, 0, 0));
        Activate();

        AttackerCombat.PerformAction(1);
        Run(0.2f);
        AttackerCombat.PerformAction(1);
        Assert.Same(second, AttackerCombat.performingAction);

        // The press after the second action starts again at first, and so does a press after a 0.6
        // s gap, longer than the 0.5 s window.
        Run(0.2f);
        AttackerCombat.PerformAction(1);
        Assert.Same(first, AttackerCombat.performingAction);
        Run(0.6f);
        AttackerCombat.PerformAction(1);
        Assert.Same(first, AttackerCombat.performingAction);
    }

    /// <summary>
    /// Defender priority equal to (1) or above (2) the attacker's 1 leaves the defender at full
    /// health; a lower one (0) lets 10 damage through.
    /// </summary>
    [Theory]
    [InlineData(1, 0)]
    [InlineData(2, 0)]
    [InlineData(0, 10)]
    public void ClashWithALiveBoxParriesOrCountersByPriority(int defenderPriority, float damageTaken)
    {
        attacker = Character("Attacker", Vector3.zero);
        attacker.GetComponentInChildren<MeleeConfig>().priority = 1;
        opponent = Character("Opponent", new Vector3(0, 0, 1.5f));
        opponent.GetComponentInChildren<MeleeConfig>().priority = defenderPriority;
        opponent.GetComponentInChildren<MeleeConfig>().coolDownTime = 5;
        Activate();

        // The defender acts first so that its box is live when the attacker's swing arrives within
        // the two frames.
        opponent.GetComponent<Combat>().PerformAction(1);
        AttackerCombat.PerformAction(1);
        Run(2 * Frame);

        Assert.Equal(100 - damageTaken, OpponentStats.health);
    }

    [Fact]
    public void StaminaPaysForAttacksVetoesWhenShortAndRefills()
    {
        attacker = Character("Attacker", Vector3.zero);
        MeleeConfig melee = attacker.GetComponentInChildren<MeleeConfig>();
        // Stamina starts at 100 by the asserts: one attack leaves 40, short of a second 60-cost
        // attack.
        melee.staminaCost = 60;
        melee.coolDownTime = 0.1f;
        opponent = Character("Opponent", new Vector3(5, 0, 0));
        Activate();
        CharacterStats stats = attacker.GetComponent<CharacterStats>();
        int attacks = 0;
        AttackerCombat.OnCalledAction += a => attacks++;

        AttackerCombat.PerformAction(1);
        Assert.Equal(40, stats.stamina);
        // At 0.2 s, past the 0.1 s cooldown, the first box is shut, so a shut box afterwards shows
        // the second attack never opened it.
        Run(0.2f);
        Assert.False(melee.box.gameObject.activeSelf);
        AttackerCombat.PerformAction(1);

        Assert.False(melee.box.gameObject.activeSelf);
        Assert.Equal(1, attacks);
        Assert.Same(CombatIdle.Instance, AttackerCombat.CFSM.CurrentState);
        // Twenty seconds refill stamina and it stops at 100.
        Run(20);
        Assert.Equal(100, stats.stamina);
    }

    [Fact]
    public void CooldownReturnsToIdleAfterCoolDownTimeOrClipLength()
    {
        attacker = Character("Attacker", Vector3.zero);
        attacker.AddComponent<Animator>();
        MeleeConfig melee = attacker.GetComponentInChildren<MeleeConfig>();
        melee.animClip = new AnimationClip { name = "Swing", length = 0.5f };
        opponent = Character("Opponent", new Vector3(5, 0, 0));
        Activate();

        // The clip lasts 0.5 s: still cooling at 0.4 s, idle by 0.6 s.
        AttackerCombat.PerformAction(1);
        Run(0.4f);
        Assert.Same(CoolDown.Instance, AttackerCombat.CFSM.CurrentState);
        Run(0.2f);
        Assert.Same(CombatIdle.Instance, AttackerCombat.CFSM.CurrentState);

        melee.coolDownTime = 1;
        AttackerCombat.PerformAction(1);
        // With coolDownTime 1, longer than the clip, cooldown lasts past 0.9 s and ends by 1.1 s.
        Run(0.9f);
        Assert.Same(CoolDown.Instance, AttackerCombat.CFSM.CurrentState);
        Run(0.2f);
        Assert.Same(CombatIdle.Instance, AttackerCombat.CFSM.CurrentState);
        // A combat that has not attacked yet has nothing to cool down.
        Assert.Equal(0, CoolDown.Instance.GetCoolDown(opponent.GetComponent<Combat>()));
    }

    [Fact]
    public void ProjectileFliesHitsDamagesExplodesAndIsReused()
    {
        GameObject ammo = Make("Ammo");
        ammo.AddComponent<BoxCollider>().isTrigger = true;
        GameObject explosion = Make("Explosion");
        attacker = Character("Shooter", Vector3.zero);
        ProjectileConfig shot = Make("Shot", attacker.transform).AddComponent<ProjectileConfig>();
        shot.actionId = 2;
        shot.damage = 10;
        shot.speed = 10;
        shot.ammo = ammo;
        shot.explosionPrefab = explosion;
        shot.coolDownTime = 0.1f;
        // The spawn point is 1 ahead; at speed 10 the shot overlaps the opponent at z = 5 once
        // past z = 4, about 0.3 s in, well inside the 0.5 s run.
        shot.box = Make("Spawn", shot.transform).AddComponent<SpawnBox>();
        shot.box.transform.localPosition = new Vector3(0, 0, 1);
        opponent = Character("Opponent", new Vector3(0, 0, 5));
        opponent.tag = "Enemy";
        Activate();

        AttackerCombat.PerformAction(2);
        Run(2 * Frame);
        Projectile flying = Object.FindObjectsOfType<Projectile>()[0];
        Run(0.5f);
        AttackerCombat.PerformAction(2);
        Run(Frame);

        Assert.Equal(90, OpponentStats.health);
        Assert.True(flying.transform.position.z < 2);
        // The second shot, one frame old and still near its spawn, is the same Projectile object,
        // and only the first hit has made an explosion so far.
        Assert.Same(flying, Object.FindObjectsOfType<Projectile>()[0]);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Explosion(Clone)");

        // A turret with no Combat above it fires through its SpawnBox alone.
        Run(0.5f);
        Assert.Equal(80, OpponentStats.health);
        ProjectileConfig turret = Make("Turret").AddComponent<ProjectileConfig>();
        turret.transform.position = new Vector3(3, 0, 5);
        // Yaw -90 turns the turret's forward to -x, straight at the opponent 3 units away.
        turret.transform.rotation = Quaternion.Euler(0, -90, 0);
        turret.damage = 10;
        turret.speed = 10;
        turret.ammo = ammo;
        turret.explosionPrefab = explosion;
        turret.box = Make("TurretSpawn", turret.transform).AddComponent<SpawnBox>();
        turret.gameObject.SetActive(true);
        Run(Frame);
        // Activating the SpawnBox fires the turret's shot; at speed 10 it overlaps the opponent
        // after about 0.2 s.
        turret.box.gameObject.SetActive(true);
        Run(0.3f);

        Assert.Equal(70, OpponentStats.health);
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        // Three hits leave three explosion clones and no Projectile for FindObjectsOfType to
        // return.
        Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "Explosion(Clone)").Length);
    }

    [Fact]
    public void HealthShieldAbsorbsBreaksIntoStunThenIdleAndTimedShieldExpires()
    {
        // Damage 8 against a 12-point shield leaves 4 after the first swing; the second swing's 8
        // breaks it and 4 goes through, giving 96.
        attacker = Character("Attacker", Vector3.zero, 8);
        attacker.GetComponentInChildren<MeleeConfig>().coolDownTime = 0.1f;
        opponent = Character("Holder", new Vector3(0, 0, 1.5f));
        ShieldConfig shield = Make("Shield", opponent.transform).AddComponent<ShieldConfig>();
        shield.actionId = 2;
        shield.maxHealth = 12;
        shield.shield = Make("ShieldMesh", shield.transform);
        Combat holder = opponent.GetComponent<Combat>();
        Activate();

        holder.PerformAction(2);
        Run(Frame);
        Assert.False(opponent.GetComponent<Movement>().enabled);
        Swing();
        Assert.Equal(100, OpponentStats.health);
        Assert.Equal(4, shield.health);
        Run(1);
        Swing();
        Assert.Equal(96, OpponentStats.health);
        Assert.Same(Hit.Instance, holder.CFSM.CurrentState);
        // 0.6 s of stun brings the holder back to idle with movement enabled again.
        Run(0.6f);
        Assert.Same(CombatIdle.Instance, holder.CFSM.CurrentState);
        Assert.True(opponent.GetComponent<Movement>().enabled);
        // Recovery counts from the break, not the raise.
        holder.PerformAction(2);
        holder.PerformAction(2);
        Run(Frame);
        Assert.Same(CombatIdle.Instance, holder.CFSM.CurrentState);

        // Switches the shield from health-based to timed with a 0.5 s duration; the 1 s run first
        // lets the recovery after the break pass.
        shield.maxHealth = 0;
        Set(shield, "hpShield", false);
        Set(shield, "timeShield", true);
        shield.duration = 0.5f;
        Run(1);
        holder.PerformAction(2);
        holder.PerformAction(2);
        Run(Frame);
        Assert.Same(Shield.Instance, holder.CFSM.CurrentState);
        // The timed shield expires after its 0.5 s, back to idle with movement enabled.
        Run(0.6f);
        Assert.Same(CombatIdle.Instance, holder.CFSM.CurrentState);
        Assert.True(opponent.GetComponent<Movement>().enabled);
    }
}
