using UnityEngine;
using Xunit;

public class StatsTests : SceneTest
{
    CharacterStats stats;
    Combat combat;

    GameObject Fighter()
    {
        GameObject go = Character("Fighter", Vector3.zero);
        go.SetActive(true);
        Run(Frame);
        stats = go.GetComponent<CharacterStats>();
        combat = go.GetComponent<Combat>();
        return go;
    }

    [Fact]
    public void OverridesAddToBaseValuesLevelsAndRestoresCap()
    {
        Fighter();
        CharacterStatsOverride bonus = new CharacterStatsOverride();
        stats.AddOverride(bonus);
        Assert.Equal(110, stats.maxHealth);
        Assert.Equal(20, stats.movementSpeed);
        Assert.Equal(10, stats.staminaRestorationRate);
        stats.RemoveOverride(bonus);
        Assert.Equal(15, stats.movementSpeed);

        // 20 experience stays at level 1 and 21 reaches level 2; a running total of 36 stays at 2
        // and 37 reaches 3.
        stats.AddExperience(20);
        Assert.Equal(1, stats.level);
        stats.AddExperience(1);
        Assert.Equal(2, stats.level);
        stats.AddExperience(15);
        Assert.Equal(2, stats.level);
        stats.AddExperience(1);
        Assert.Equal(3, stats.level);

        // With the bonus removed, both restores cap at 100: 95 + 10 and 99 + 10 each end at 100.
        stats.health = 95;
        stats.RestoreHealth(10);
        stats.stamina = 99;
        stats.RestoreStamina(10);
        Assert.Equal(100, stats.health);
        Assert.Equal(100, stats.stamina);
    }

    [Fact]
    public void StatusEffectsApplyWhileOnAndEndByThemselves()
    {
        GameObject go = Fighter();
        Movement movement = go.GetComponent<Movement>();

        // Poison with duration 2 removes 5 health in the first second and 10 in total, then
        // destroys itself. Run(2) runs past the duration.
        Poison poison = go.AddComponent<Poison>();
        poison.duration = 2;
        Run(1);
        Assert.Equal(95, stats.health, 0);
        Run(2);
        Assert.Equal(90, stats.health, 3);
        Assert.True(poison == null);

        Shocked shock = go.AddComponent<Shocked>();
        // One frame lets the effect take hold before acting. While shocked, an attack leaves
        // combat idle and speed at 0, and it ends within 5 seconds.
        Run(Frame);
        combat.PerformAction(1);
        Assert.Same(CombatIdle.Instance, combat.CFSM.CurrentState);
        Assert.Equal(0, stats.movementSpeed);
        Run(5);
        Assert.True(shock == null);
        combat.PerformAction(1);
        Assert.Same(NormalAttack.Instance, combat.CFSM.CurrentState);
        Assert.Equal(15, stats.movementSpeed);

        Frozen frozen = go.AddComponent<Frozen>();
        Run(Frame);
        Assert.True(stats.bDisableCombat);
        // Environment damage from the fighter's own melee config is enough to end the freeze.
        combat.ApplyEnvironmentDamage(go, go.GetComponentInChildren<MeleeConfig>());
        Run(Frame);
        Assert.True(frozen == null);
        Assert.False(stats.bDisableCombat);

        Severe severe = go.AddComponent<Severe>();
        Run(Frame);
        Assert.Equal(20, stats.movementSpeed);
        Run(5);
        Assert.True(severe == null);
        Assert.Equal(15, stats.movementSpeed);
    }

    [Fact]
    public void EffectsControllerRunsTheEffectsListeningForEachEvent()
    {
        GameObject go = Character("Fighter", Vector3.zero);
        AudioSource source = go.AddComponent<AudioSource>();
        MeleeConfig melee = go.GetComponentInChildren<MeleeConfig>();
        // The 0.1 s cooldown lets the second attack run 0.3 s later. The sound and spark pause for
        // 1 s, so each fires once, while the flash has no pause and fires twice.
        melee.coolDownTime = 0.1f;
        melee.gameObject.AddComponent<EffectsController>().bIncludeChildrenEffects = true;
        PlaySound sound = melee.gameObject.AddComponent<PlaySound>();
        // A 0.2 s clip has finished by the 0.3 s check.
        sound.clip = new AudioClip { length = 0.2f };
        sound.pauseBetweenExecution = 1;
        SpawnPrefab spawn = melee.gameObject.AddComponent<SpawnPrefab>();
        spawn.effect = EffectActions.Value;
        spawn.prefabToSpawn = new GameObject("Spark");
        spawn.posOffset = new Vector3(0, 2, 0);
        spawn.pauseBetweenExecution = 1;
        SpawnPrefab flash = melee.gameObject.AddComponent<SpawnPrefab>();
        flash.prefabToSpawn = new GameObject("Flash");
        DestroyObject destroy = melee.gameObject.AddComponent<DestroyObject>();
        destroy.pauseBetweenExecution = 0.5f;
        destroy.prefabToDestroy = Make("Target");
        GameObject opponent = Character("Opponent", new Vector3(0, 0, 1.5f));
        go.SetActive(true);
        opponent.SetActive(true);
        Run(Frame);
        Combat combat = go.GetComponent<Combat>();

        combat.PerformAction(1);
        Assert.True(source.isPlaying);
        Run(0.3f);
        Assert.False(source.isPlaying);
        combat.PerformAction(1);
        Assert.False(source.isPlaying);
        Run(0.3f);

        Transform[] sparks = System.Array.FindAll(go.GetComponentsInChildren<Transform>(), t => t.name == "Spark(Clone)");
        Assert.Single(sparks);
        // The fighter is at the origin, so the spark's position equals posOffset.
        Assert.Equal(new Vector3(0, 2, 0), sparks[0].position);
        Assert.Equal(2, System.Array.FindAll(go.GetComponentsInChildren<Transform>(), t => t.name == "Flash(Clone)").Length);
        Assert.True(destroy.prefabToDestroy == null);
    }
}
