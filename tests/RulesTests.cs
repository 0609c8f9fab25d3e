using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RulesTests : SceneTest
{
    class LoggedState : State<List<string>>
    {
        readonly string name;
        readonly bool enters;
        readonly bool exits;

        public LoggedState(string name, bool enters, bool exits)
        {
            this.name = name;
            this.enters = enters;
            this.exits = exits;
        }

        public override bool Enter(List<string> log) { log.Add("enter " + name); return enters; }
        public override bool Execute(List<string> log) { log.Add("execute " + name); return true; }
        public override bool Exit(List<string> log) { log.Add("exit " + name); return exits; }
    }

    [Fact]
    public void StateChangesOnlyWhenNewEnterAndOldExitAgree()
    {
        List<string> log = new List<string>();
        StateMachine<List<string>> machine = new StateMachine<List<string>>();
        LoggedState sticky = new LoggedState("sticky", true, false);
        machine.Configure(log, sticky);

        machine.ChangeState(new LoggedState("refusing", false, true));
        Assert.Same(sticky, machine.CurrentState);
        machine.ChangeState(new LoggedState("next", true, true));
        Assert.Same(sticky, machine.CurrentState);
        machine.Update();

        Assert.Equal(new[] { "enter sticky", "enter refusing", "enter sticky", "enter next", "exit sticky", "execute sticky" }, log);
        Assert.Null(machine.NextState);

        StateMachine<List<string>> unstarted = new StateMachine<List<string>>();
        unstarted.Configure(log, new LoggedState("refusing", false, true));
        Assert.Null(unstarted.CurrentState);
    }

    [Fact]
    public void MovementIgnoresNewActionsDuringAnImpulseAndInputDuringAnUninterruptibleMove()
    {
        GameObject go = Character("Mover", Vector3.zero);
        go.AddComponent<Animator>();
        ImpulseConfig dash = Make("Dash", go.transform).AddComponent<ImpulseConfig>();
        dash.actionId = 5;
        dash.movementAxis = new Vector3(0, 0, 10);
        dash.animClip = new AnimationClip { length = 0.5f };
        dash.bNoInterruption = true;
        go.SetActive(true);
        Run(Frame);
        Movement movement = go.GetComponent<Movement>();

        movement.SetInput(new Vector3(0, 5, 1));
        Assert.Equal(new Vector3(0, 0, 1), movement.input);
        movement.PerformAction(5);
        movement.PerformAction(1);
        movement.SetInput(new Vector3(3, 0, 0), true);

        Assert.Same(Impulse.Instance, movement.GetCurrentState());
        Assert.Equal(new Vector3(0, 0, 10), movement.input);
    }
}
