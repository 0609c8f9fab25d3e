/*
 * Scene tests for the input-driven examples and menu components. Each test makes an InControl
 * device with Pad or sets keys through Host, sets control values, runs frames, then checks
 * rotation, colour, button focus, console output or which notes are active. ColorOf reads an
 * object's renderer material colour, and Roll turns the z Euler angle into a signed roll.
 */
using System;
using System.IO;
using System.Collections.Generic;
using InControl;
using UnityEngine;
using Xunit;

public class InputTests : SceneTest
{
    static Color ColorOf(GameObject go)
    {
        return go.GetComponent<Renderer>().material.color;
    }

    [Fact]
    public void BasicExampleRotatesWithTheLeftStickAndColoursByButtons()
    {
        InputDevice pad = Pad("Pad");
        GameObject cube = Make("Cube");
        cube.AddComponent<MeshRenderer>();
        cube.AddComponent<BasicExample.BasicExample>();
        cube.SetActive(true);

        pad.LeftStickX.SetValue(1);
        Run(Frame);
        // One frame of full right stick turns the cube by -500/60 degrees, wrapped into 0 to 360,
        // with Frame taken as 1/60 s.
        Assert.Equal(360 - 500f / 60, cube.transform.eulerAngles.y, 2);

        pad.LeftStickX.SetValue(0);
        pad.Action1.SetValue(1);
        Run(Frame);
        Assert.Equal(new Color(1, 0.5f, 0.5f, 1), ColorOf(cube));
    }

    [Fact]
    public void OneDirectionPressMovesFocusOneButtonAndTheFocusFollows()
    {
        InputDevice pad = Pad("Pad");
        GameObject menu = Make("Menu");
        InterfaceMovement.Button[] buttons = ButtonRow(menu);
        GameObject focus = Make("Focus", menu.transform);
        focus.AddComponent<InterfaceMovement.ButtonFocus>();
        menu.SetActive(true);

        // Each round pushes right for 0.5 s then releases: a held push moves focus by one button
        // only, and the third round stays on buttons[2], which has no right neighbour.
        foreach (int expected in new[] { 1, 2, 2 })
        {
            pad.LeftStickX.SetValue(1);
            Run(0.5f);
            pad.LeftStickX.SetValue(0);
            Run(0.5f);
            Assert.Same(buttons[expected], menu.GetComponent<InterfaceMovement.ButtonManager>().focusedButton);
        }
        // Unfocused buttons get alpha 0.5 and the focused one full alpha.
        Assert.Equal(0.5f, ColorOf(buttons[0].gameObject).a);
        Assert.Equal(1, ColorOf(buttons[2].gameObject).a);
        Assert.Equal(buttons[2].transform.position, focus.transform.position);
    }

    /// <summary>Three buttons in a row under a ButtonManager that focuses the first.</summary>
    static InterfaceMovement.Button[] ButtonRow(GameObject menu)
    {
        InterfaceMovement.Button[] buttons = new InterfaceMovement.Button[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Make("Button" + i, menu.transform);
            // Buttons sit 2 units apart on x: 0, 2 and 4.
            button.transform.position = new Vector3(2 * i, 0, 0);
            button.AddComponent<MeshRenderer>();
            buttons[i] = button.AddComponent<InterfaceMovement.Button>();
        }
        // Links each neighbour pair both ways; buttons[0].left and buttons[2].right stay null.
        for (int i = 0; i < 2; i++)
        {
            buttons[i].right = buttons[i + 1];
            buttons[i + 1].left = buttons[i];
        }
        menu.AddComponent<InterfaceMovement.ButtonManager>().focusedButton = buttons[0];
        return buttons;
    }

    [Fact]
    public void MultiplayerPlayerShowsItsDeviceOrFadedWhite()
    {
        InputDevice pad = Pad("Pad");
        GameObject go = Make("Player");
        go.AddComponent<MeshRenderer>();
        MultiplayerBasicExample.Player player = go.AddComponent<MultiplayerBasicExample.Player>();
        go.SetActive(true);

        // With no Device assigned the player shows white at alpha 0.2.
        Run(Frame);
        Assert.Equal(new Color(1, 1, 1, 0.2f), ColorOf(go));

        player.Device = pad;
        pad.Action2.SetValue(1);
        pad.LeftStickY.SetValue(1);
        Run(Frame);
        Assert.Equal(Color.red, ColorOf(go));
        // One frame of full up stick pitches the player by 500/60 degrees.
        Assert.Equal(500f / 60, go.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void ControllerAssignmentAndCubeControllerLog()
    {
        // Console output is captured for the log checks; the finally block restores the writer
        // even if a step throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            GameObject go = Make("Input");
            go.AddComponent<ControllerAssignment>();
            go.AddComponent<KeyboardAndMouseExample.CubeController>();
            go.SetActive(true);
            InputDevice pad = Pad("Pad");
            pad.Action1.SetValue(1);
            Run(Frame);
            InputManager.DetachDevice(pad);
        }
        finally
        {
            Console.SetOut(console);
        }

        string text = log.ToString();
        Assert.Contains("Attached: Pad", text);
        Assert.Contains("Switched: Pad", text);
        Assert.Contains("Detached: Pad", text);
        Assert.Contains("Custom profiles are now deprecated", text);
    }

    [Fact]
    public void PianoLightsNotesFromKeysAndButtonsAndShoots()
    {
        Camera();
        GameObject player = Character("Player", Vector3.zero);
        PlayerTestController controller = player.AddComponent<PlayerTestController>();
        Piano piano = Make("Piano").AddComponent<Piano>();
        piano.player = controller;
        piano.useSharps = true;
        piano.source = piano.gameObject.AddComponent<AudioSource>();
        piano.notes = new List<GameObject>();
        for (int i = 0; i < 13; i++) piano.notes.Add(Make("Note" + i, piano.transform));
        player.SetActive(true);
        piano.gameObject.SetActive(true);
        int shots = 0;
        player.GetComponent<Combat>().OnCalledAction += a => shots++;

        // With sharps on, Z, S and Comma light notes 0, 1 and 12, and holding them also makes the
        // player's Combat act at least once.
        Host.SetKey(KeyCode.Z, true);
        Host.SetKey(KeyCode.S, true);
        Host.SetKey(KeyCode.Comma, true);
        Run(0.1f);
        bool[] lit = piano.notes.ConvertAll(n => n.activeSelf).ToArray();
        Assert.Equal(new[] { true, true, false, false, false, false, false, false, false, false, false, false, true }, lit);
        Assert.True(shots > 0);

        Host.SetKey(KeyCode.Z, false);
        Host.SetKey(KeyCode.S, false);
        Host.SetKey(KeyCode.Comma, false);
        InputDevice pad = Pad("Pad");
        controller.inputDevice = pad;
        pad.Action1.SetValue(1);
        Run(Frame);
        Assert.True(piano.notes[0].activeSelf);
        // With LeftTrigger also held, Action1 lights note 7 in place of note 0.
        pad.LeftTrigger.SetValue(1);
        Run(Frame);
        Assert.True(piano.notes[7].activeSelf);
        Assert.False(piano.notes[0].activeSelf);
        pad.Action1.SetValue(0);
        Run(Frame);
        Assert.False(piano.notes[7].activeSelf);
    }

    [Fact]
    public void ShipTiltsWithTheStickAndEasesBack()
    {
        Camera();
        InputDevice pad = Pad("Pad");
        GameObject ship = Character("Ship", Vector3.zero);
        ship.AddComponent<PlayerTestController>();
        ship.AddComponent<ShipTilt>().turnAmount = 90;
        ship.SetActive(true);
        // Held in place: steering would turn the ship to face the stick.
        ship.GetComponent<CharacterStats>().bDisableMovement = true;

        // Half a second of full right stick rolls the ship to 315, that is -45; after release it
        // eases back through the range -45 to 0 and reaches 0 within 3 s.
        pad.LeftStickX.SetValue(1);
        Run(0.5f);
        Assert.Equal(315, ship.transform.eulerAngles.z, 0);
        pad.LeftStickX.SetValue(0);
        Run(0.1f);
        Assert.InRange(Roll(ship), -45, 0);
        Run(3);
        Assert.Equal(0, Roll(ship), 0);
    }

    /// <summary>
    /// Maps 0 to 360 onto a signed roll, so 315 becomes -45 and the range checks work across the
    /// wrap.
    /// </summary>
    static float Roll(GameObject ship)
    {
        float z = ship.transform.eulerAngles.z;
        return z > 180 ? z - 360 : z;
    }
}
