/*
 * After clearing Host, builds a camera, a player and an enemy, runs one frame, switches on the
 * enemy's GoapAgent, then steps frame by frame and sets the Vertical axis and the Alpha1 key from
 * the distance between the two. Both fighters come from Character, which builds them inactive, so
 * their Awake and OnEnable wait for the SetActive calls in Main. The loop prints both fighters
 * once per simulated second and then names the survivor.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the host's part: builds one scene from the project's classes, activates the enemy's agent
/// as a level would, then plays it with scripted keyboard input.
/// </summary>
class Program
{
    /// <summary>
    /// One step of simulated time, so the 60 * 20 steps of the loop span twenty seconds.
    /// </summary>
    const float Frame = 1f / 60f;

    static void Main()
    {
        Host.Reset();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 10, -10);

        GameObject player = Character("Player", Vector3.zero, 20);
        player.tag = "Player";
        PlayerTestController controller = player.AddComponent<PlayerTestController>();
        controller.ShotTimer = 1f;
        controller.attackRoot = Child("AttackRoot", player.transform, Vector3.zero);

        GameObject enemy = Character("Enemy", new Vector3(0, 0, 8), 10);
        // A 180 degree turn about y points the enemy's forward at -z, toward the player at the
        // origin 8 units away.
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        GoapAgent agent = enemy.AddComponent<GoapAgent>();
        enemy.AddComponent<StandardEnemy>();
        enemy.AddComponent<AttackWithinRangeGoal>();
        MeleeAttackAction attack = enemy.AddComponent<MeleeAttackAction>();
        attack.range = 1.5f;
        attack.pauseDuration = 0.5f;

        player.SetActive(true);
        enemy.SetActive(true);
        Host.Step(Frame);
        agent.enabled = true;

        CharacterStats playerStats = player.GetComponent<CharacterStats>();
        CharacterStats enemyStats = enemy.GetComponent<CharacterStats>();
        // Stops after frame 1200, or as soon as either health is 0 or below.
        for (int frame = 1; frame <= 60 * 20 && playerStats.health > 0 && enemyStats.health > 0; frame++)
        {
            float distance = Vector3.Distance(player.transform.position, enemy.transform.position);
            // Vertical is 1 while the two are more than 1.6 apart and 0 once they are within that
            // distance. At the start they are 8 apart.
            Host.SetAxis("Vertical", distance > 1.6f ? 1 : 0);
            // Within 1.6, Alpha1 is set on even frames and cleared on odd ones, so it switches
            // between held and released every frame.
            Host.SetKey(KeyCode.Alpha1, distance <= 1.6f && frame % 2 == 0);
            Host.Step(Frame);
            if (frame % 60 == 0)
            {
                Console.WriteLine("t={0:F0}s", Time.time);
                Print(player);
                Print(enemy);
            }
        }
        // The comparison is strict, so equal health falls to the else branch and names the enemy.
        Console.WriteLine(playerStats.health > enemyStats.health ? "Player is left standing." : "Enemy is left standing.");
    }

    static void Print(GameObject character)
    {
        Console.WriteLine("  {0,-6} at {1}  health {2,5:F1}  combat {3}", character.name, character.transform.position,
            character.GetComponent<CharacterStats>().health, character.GetComponent<Combat>().AttackState);
    }

    /// <summary>
    /// An inactive character: CharacterController, Combat (with CharacterStats), Movement with a
    /// walk (id 1), HitBox, and a melee attack (id 1) whose AttackBox sits one unit ahead.
    /// </summary>
    static GameObject Character(string name, Vector3 position, float damage)
    {
        GameObject go = new GameObject(name);
        // The object is deactivated before any component is added, so AddComponent holds back
        // their Awake and OnEnable until Main activates it.
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<CharacterController>();
        go.AddComponent<Combat>();
        go.AddComponent<Movement>();
        go.AddComponent<HitBox>();
        Child("Walk", go.transform, Vector3.zero).AddComponent<ContinuousConfig>().actionId = 1;
        MeleeConfig melee = Child("Melee", go.transform, Vector3.zero).AddComponent<MeleeConfig>();
        melee.actionId = 1;
        melee.damage = damage;
        melee.coolDownTime = 0.4f;
        // The box sits at local (0, 0, 1) under Melee, which sits at the character's origin with
        // no rotation. That puts it one unit along the character's forward, which is -z for the
        // turned enemy.
        GameObject box = Child("AttackBox", melee.transform, new Vector3(0, 0, 1));
        box.AddComponent<BoxCollider>().isTrigger = true;
        box.AddComponent<AttackBox>();
        return go;
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        // The parent setter keeps the world pose, so the local position and rotation are set after
        // it.
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }
}
