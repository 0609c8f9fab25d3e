using InControl;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    GameObject player;
    PlayerTestController controller;
    Movement movement;

    void Player(float cameraYaw = 0)
    {
        Camera().transform.rotation = Quaternion.Euler(30, cameraYaw, 0);
        player = Character("Player", Vector3.zero, 10);
        controller = player.AddComponent<PlayerTestController>();
        movement = player.GetComponent<Movement>();
    }

    ImpulseConfig Impulse(int actionId, Vector3 axis, float duration)
    {
        if (player.GetComponent<Animator>() == null) player.AddComponent<Animator>();
        ImpulseConfig impulse = Make("Impulse" + actionId, player.transform).AddComponent<ImpulseConfig>();
        impulse.actionId = actionId;
        impulse.movementAxis = axis;
        impulse.duration = duration;
        impulse.animClip = new AnimationClip { name = "Impulse", length = 0.1f };
        return impulse;
    }

    void Press(KeyCode key)
    {
        Host.SetKey(key, true);
        Run(Frame);
        Host.SetKey(key, false);
    }

    [Fact]
    public void AxesWalkCameraRelativeShiftRunsAndNoInputIdles()
    {
        Player(90);
        Make("Run", player.transform).AddComponent<ContinuousConfig>().actionId = 3;
        player.SetActive(true);

        Host.SetAxis("Vertical", 1);
        Run(1);
        Assert.InRange(player.transform.position.x, 14.5f, 15.01f);
        Assert.InRange(player.transform.position.z, -0.01f, 0.01f);
        Assert.Equal(1, movement.performingAction.actionId);
        Host.SetKey(KeyCode.LeftShift, true);
        Run(Frame);
        Assert.Equal(3, movement.performingAction.actionId);
        Assert.Same(Continuous.Instance, movement.GetCurrentState());

        Host.SetAxis("Vertical", 0);
        Run(2 * Frame);
        Assert.Same(Idle.Instance, movement.GetCurrentState());
    }

    [Fact]
    public void SpaceJumpsFallsAtTerminalVelocityAndLandsSneaking()
    {
        Player();
        Impulse(2, new Vector3(0, 30, 0), 0);
        Make("Fall", player.transform).AddComponent<ContinuousConfig>().actionId = 4;
        Make("Sneak", player.transform).AddComponent<ContinuousConfig>().actionId = 6;
        player.SetActive(true);
        Run(0.1f);

        // Steering through the rise and into the fall must leave gravity alone.
        Host.SetAxis("Vertical", 1);
        Press(KeyCode.Space);
        float highest = 0;
        float fastest = 0;
        for (int i = 0; i < 120; i++)
        {
            Run(Frame);
            if (movement.input.y < -10) Host.SetAxis("Vertical", 0);
            highest = Mathf.Clamp(player.transform.position.y, highest, 100);
            fastest = Mathf.Clamp(movement.input.y, -100, fastest);
        }

        Assert.True(highest > 5);
        Assert.Equal(-20, fastest);
        Assert.Equal(0, player.transform.position.y);
        Assert.Equal(-1, movement.input.y);
        Assert.Equal(6, movement.performingAction.actionId);
    }

    [Fact]
    public void CtrlDashesOverridingTheOtherComponentsThenIdles()
    {
        Player();
        Impulse(5, new Vector3(0, 0, 10), 0.2f);
        Combat combat = player.GetComponent<Combat>();
        combat.bSupportOverride = true;
        player.SetActive(true);
        Run(0.1f);

        Press(KeyCode.LeftControl);
        Run(0.1f);
        Assert.Same(global::Impulse.Instance, movement.GetCurrentState());
        Assert.True(combat.IsOverridden());
        Run(0.3f);

        Assert.Same(Idle.Instance, movement.GetCurrentState());
        Assert.False(combat.IsOverridden());
        Assert.InRange(player.transform.position.z, 2.5f, 3.4f);
    }

    [Fact]
    public void GamepadMovesAttacksAndAimsTheAttackRoot()
    {
        InputDevice pad = Pad("Pad");
        Player();
        controller.attackRoot = Make("AttackRoot", player.transform);
        controller.ShotTimer = 1;
        player.SetActive(true);
        int attacks = 0;
        player.GetComponent<Combat>().OnCalledAction += a => attacks++;

        pad.LeftStickX.SetValue(1);
        Run(0.5f);
        Assert.True(player.transform.position.x > 6);
        Assert.Equal(0, attacks);

        pad.LeftStickX.SetValue(0);
        pad.RightStick.SetValue(0, -1);
        Run(0.1f);
        Assert.Equal(1, attacks);
        Assert.Equal(new Vector3(0, 0, -1), controller.attackRoot.transform.forward);
    }

    [Fact]
    public void HoldingSpaceSwingsTheMeleeAttackOncePerShotTimer()
    {
        Camera();
        GameObject player = Character("Player", Vector3.zero, 10);
        PlayerTestController controller = player.AddComponent<PlayerTestController>();
        controller.ShotTimer = 1;
        player.GetComponentInChildren<MeleeConfig>().coolDownTime = 0.1f;
        GameObject opponent = Character("Opponent", new Vector3(0, 0, 1.5f));
        player.SetActive(true);
        opponent.SetActive(true);
        int swings = 0;
        Run(Frame);
        player.GetComponent<Combat>().OnCalledAction += a => swings++;

        Host.SetKey(KeyCode.Space, true);
        Run(0.5f);

        Assert.Equal(1, swings);
        Assert.Equal(90, opponent.GetComponent<CharacterStats>().health);
    }
}
