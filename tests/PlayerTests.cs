using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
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
