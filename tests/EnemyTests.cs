/*
 * Scene tests for the GOAP enemies. Enemy builds an inactive character with a GoapAgent and
 * StandardEnemy, each test adds goal and action components, Start activates the enemies and their
 * agents, and Run advances the scene before positions, health, stamina or flags are checked.
 * Player makes the tagged character at the origin, and the planner test calls GoapPlanner.plan
 * directly with sets built by State.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    GameObject player;

    void Player()
    {
        player = Character("Player", Vector3.zero);
        player.tag = "Player";
        player.SetActive(true);
    }

    /// <summary>An inactive enemy character with its agent and actor.</summary>
    static GameObject Enemy(string name, Vector3 position, float yaw)
    {
        GameObject enemy = Character(name, position);
        enemy.transform.rotation = Quaternion.Euler(0, yaw, 0);
        enemy.AddComponent<GoapAgent>();
        enemy.AddComponent<StandardEnemy>();
        return enemy;
    }

    /// <summary>Activates the enemies, then their agents, as a level would.</summary>
    static void Start(params GameObject[] enemies)
    {
        foreach (GameObject enemy in enemies) enemy.SetActive(true);
        Run(Frame);
        foreach (GameObject enemy in enemies) enemy.GetComponent<GoapAgent>().enabled = true;
    }

    /// <summary>
    /// Arguments alternate key and value: an odd count throws on pairs[i + 1], a non-string key
    /// throws on the cast, and a repeated pair is stored once.
    /// </summary>
    static HashSet<KeyValuePair<string, object>> State(params object[] pairs)
    {
        HashSet<KeyValuePair<string, object>> state = new HashSet<KeyValuePair<string, object>>();
        for (int i = 0; i < pairs.Length; i += 2) state.Add(new KeyValuePair<string, object>((string)pairs[i], pairs[i + 1]));
        return state;
    }

    [Fact]
    public void PlannerFindsTheCheapestChainOrNone()
    {
        GameObject go = Make("Agent");
        HashSet<GoapAction> actions = new HashSet<GoapAction>
        {
            go.AddComponent<MeleeAttackAction>(), go.AddComponent<RangedAttackAction>(),
            go.AddComponent<GetStaminaAction>(), go.AddComponent<JumpBackAction>(), go.AddComponent<GrazeAction>()
        };
        // RangedAttackAction stays on go but is left out of the first plans.
        actions.RemoveWhere(a => a is RangedAttackAction);
        GoapPlanner planner = new GoapPlanner();
        HashSet<KeyValuePair<string, object>> world = State("isAttackReady", false, "isSafeDistanceFromTarget", false);

        Assert.Null(planner.plan(go, actions, world, State("attackPlayer", true)));
        Player();
        // The plan comes back in run order: jump back first, then get stamina.
        Assert.Equal(new GoapAction[] { go.GetComponent<JumpBackAction>(), go.GetComponent<GetStaminaAction>() },
            planner.plan(go, actions, world, State("isAttackReady", true)).ToArray());

        actions.Add(go.GetComponent<RangedAttackAction>());
        go.GetComponent<MeleeAttackAction>().cost = 2;
        // Peek gives the first action: with melee at cost 2 the ranged chain wins, at 0.5 the
        // melee chain does, so the cheaper chain is chosen.
        Assert.IsType<RangedAttackAction>(planner.plan(go, actions, State("isAttackReady", true), State("attackPlayer", true)).Peek());
        go.GetComponent<MeleeAttackAction>().cost = 0.5f;
        Assert.IsType<MeleeAttackAction>(planner.plan(go, actions, State("isAttackReady", true), State("attackPlayer", true)).Peek());

        Assert.Null(planner.plan(go, actions, State("isHungry", true), State("eatVegetation", true)));
    }

    [Fact]
    public void MeleeEnemyWalksUpAndAttacksAndRangedEnemyAttacksFromItsRangeFacingThePlayer()
    {
        Player();
        // Yaw 180 faces the melee enemy toward the player at the origin, 5 units away.
        GameObject melee = Enemy("Melee", new Vector3(0, 0, 5), 180);
        melee.AddComponent<AttackWithinRangeGoal>();
        melee.AddComponent<MeleeAttackAction>().range = 1.5f;
        // Yaw 90 faces the ranged enemy along +x, away from the player, but it is already 3 units
        // off, inside its range of 4.
        GameObject ranged = Enemy("Ranged", new Vector3(3, 0, 0), 90);
        ranged.AddComponent<AttackWithinRangeGoal>();
        ranged.AddComponent<RangedAttackAction>().range = 4;
        ranged.GetComponent<RangedAttackAction>().actionId = 1;
        int rangedAttacks = 0;
        ranged.GetComponent<Combat>().OnCalledAction += a => rangedAttacks++;
        Start(melee, ranged);

        Run(1);

        // Within a second the melee enemy closes inside its 1.5 range and lands one 10-damage hit.
        Assert.True(Vector3.Distance(melee.transform.position, Vector3.zero) < 1.5f);
        Assert.Equal(90, player.GetComponent<CharacterStats>().health);
        // The ranged enemy stays put, attacks once and turns so its forward is no longer along +x.
        Assert.Equal(new Vector3(3, 0, 0), ranged.transform.position);
        Assert.Equal(1, rangedAttacks);
        Assert.True(ranged.transform.forward.x < 0.9f);
    }

    GameObject Retaliator()
    {
        Player();
        GameObject enemy = Enemy("Enemy", new Vector3(0, 0, 1.5f), 180);
        enemy.AddComponent<AttackWhenHitGoal>();
        enemy.AddComponent<GrazeGoal>().priority = 1;
        enemy.AddComponent<MeleeAttackAction>();
        Start(enemy);
        player.GetComponent<Combat>().PerformAction(1);
        return enemy;
    }

    [Fact]
    public void HitEnemyReplansToAttackTwoSecondsLater()
    {
        GameObject enemy = Retaliator();
        int attacks = 0;
        enemy.GetComponent<Combat>().OnCalledAction += a => attacks++;

        // The reply comes between 1.9 s and 2.4 s after the player's swing, and only then is the
        // enemy marked alerted.
        Run(1.9f);
        Assert.Equal(0, attacks);
        Assert.False(enemy.GetComponent<StandardEnemy>().alerted);
        Run(0.5f);
        Assert.Equal(1, attacks);
        Assert.True(enemy.GetComponent<StandardEnemy>().alerted);
    }

    [Fact]
    public void GoalsResumeWatchingWhenThePlanFinishes()
    {
        GameObject enemy = Retaliator();
        AttackWhenHitGoal goal = enemy.GetComponent<AttackWhenHitGoal>();

        // At 2.5 s AddGoal still refuses; by 5 s the plan has finished and it accepts again.
        Run(2.5f);
        Assert.False(goal.AddGoal(State()));
        Run(2.5f);
        Assert.True(goal.AddGoal(State()));
    }

    [Fact]
    public void LowHealthEnemyJumpsBackThenWaitsForFullStamina()
    {
        Player();
        GameObject enemy = Enemy("Enemy", new Vector3(0, 0, 0.5f), 180);
        enemy.AddComponent<Animator>();
        ImpulseConfig hop = Make("Hop", enemy.transform).AddComponent<ImpulseConfig>();
        hop.actionId = 2;
        // The enemy faces -z, so the local -z hop pushes it away from the player, toward +z.
        hop.movementAxis = new Vector3(0, 0, -3);
        hop.animClip = new AnimationClip { length = 0.1f };
        enemy.AddComponent<FleeCriticalHealthGoal>();
        enemy.AddComponent<JumpBackAction>();
        enemy.AddComponent<GetStaminaAction>();
        Start(enemy);
        CharacterStats stats = enemy.GetComponent<CharacterStats>();
        stats.health = 40;
        stats.stamina = 98;

        Run(4 * Frame);
        Assert.Same(Impulse.Instance, enemy.GetComponent<Movement>().GetCurrentState());
        Run(0.5f);
        Assert.True(enemy.transform.position.z > 1);
        // Half a second after the hop the enemy is past z = 1 and stamina is back to full.
        Assert.Equal(100, stats.stamina);
        Run(2);
        Assert.True(stats.stamina > stats.maxStamina);
    }

    [Fact]
    public void GrazerEatsTheNearestPlantOfAnEvenRing()
    {
        GameObject field = Make("Field");
        VegetationSpawn spawn = field.AddComponent<VegetationSpawn>();
        spawn.numOfObjs = 7;
        field.SetActive(true);
        Run(Frame);
        Vegetation[] plants = field.GetComponentsInChildren<Vegetation>();
        // Seven ring plants plus one more give eight Vegetation components; the ring is plants[1]
        // to plants[7].
        Assert.Equal(8, plants.Length);
        for (int i = 0; i < 7; i++)
        {
            // Plant i lies 5 units out at i/7 of a turn from forward; for i = 0 that is (0, 0, 5).
            Vector3 expected = Quaternion.Euler(0, 360f / 7 * i, 0) * Vector3.forward * 5;
            Assert.True(Vector3.Distance(expected, plants[i + 1].transform.position) < 0.01f);
        }
        // From (0, 0, 9) the nearest plant is plants[1] at (0, 0, 5), 4 units away.
        GameObject grazer = Enemy("Grazer", new Vector3(0, 0, 9), 180);
        grazer.AddComponent<GrazeGoal>();
        grazer.AddComponent<GrazeAction>();
        Start(grazer);

        Run(1);
        Assert.True(Vector3.Distance(grazer.transform.position, plants[1].transform.position) < 1);
        Assert.False(plants[1].bAvailable);
        // By 3 s the plant is eaten and its renderer off; by 5 s it is shown again.
        Run(2);
        Assert.False(plants[1].mr.enabled);
        Run(2);
        Assert.True(plants[1].mr.enabled);
        Assert.True(plants[0].mr.enabled);
    }

    [Fact]
    public void AlertedGroupFleesToTheEscapeTrigger()
    {
        Player();
        GameObject lookout = Enemy("Lookout", new Vector3(0, 0, 3), 180);
        lookout.AddComponent<AlertGoal>();
        lookout.AddComponent<AlertAction>().range = 10;
        lookout.GetComponent<AlertAction>().pauseDuration = 1;
        // The grazer is tagged Enemy, 5 units behind the lookout and 6 short of the exit.
        GameObject grazer = Enemy("Grazer", new Vector3(0, 0, 8), 0);
        grazer.tag = "Enemy";
        Rigidbody body = grazer.AddComponent<Rigidbody>();
        grazer.AddComponent<FleeGoal>();
        grazer.AddComponent<EscapeAction>();
        GameObject exit = Make("Exit");
        exit.transform.position = new Vector3(0, 0, 14);
        exit.AddComponent<BoxCollider>();
        exit.AddComponent<EscapeTrigger>();
        exit.SetActive(true);
        Start(lookout, grazer);

        // The alert arrives between 0.9 s and 1.2 s, after the lookout's 1 s pause.
        Run(0.9f);
        Assert.False(grazer.GetComponent<StandardEnemy>().alerted);
        Run(0.3f);
        Assert.True(grazer.GetComponent<StandardEnemy>().alerted);
        Run(1);
        // A second later the grazer is at the exit, with gravity and its collider switched off.
        Assert.True(Vector3.Distance(grazer.transform.position, exit.transform.position) < 1);
        Assert.False(body.useGravity);
        Assert.False(grazer.GetComponent<Collider>().enabled);
    }
}
