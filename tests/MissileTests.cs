/*
 * Drives the bomb missile through scene loads and frame steps and checks what it aims at, how fast
 * it moves and when it is gone. Targets are compared with the PlayMaker global vectors EnemyPos
 * and PlayerPos, read through the Global helper.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class MissileTests : EngineTest
{
    static Vector3 Global(string name)
    {
        // Reads the current value of the named global, so each call sees whatever the scene has
        // written by then.
        return FsmVariables.GlobalVariables.GetFsmVector3(name).Value;
    }

    [Fact]
    public void MissileAimedAtTheEnemySpeedsUpAndIsDestroyedOnArrival()
    {
        LoadScene(3);
        Missile_Bomb_Move missile = Find<Missile_Bomb_Move>("Missile");

        Frames(1);
        Assert.Equal(Global("EnemyPos"), missile.m_TargetPos);
        Assert.True(missile.m_speed > 1f);

        Frames(120);
        Assert.True(missile.isArravel);
        Assert.Null(GameObject.Find("Missile"));
    }

    [Fact]
    public void AFastMissileStopsOnTheTargetInsteadOfSteppingPastIt()
    {
        LoadScene(3);
        // At speed 100 one move would carry the missile well past the target, so its removal
        // within two frames shows the step is held at the target.
        Find<Missile_Bomb_Move>("Missile").m_speed = 100;

        Frames(2);
        Assert.Null(GameObject.Find("Missile"));
    }

    [Fact]
    public void OnTheFifthLevelItTurnsTowardThePlayerBeforeSpeedingUp()
    {
        LoadScene(7);
        Missile_Bomb_Move missile = Find<Missile_Bomb_Move>("Missile");
        Vector3 toPlayer = Global("PlayerPos").normalized;
        float angle = Vector3.Angle(missile.transform.forward, toPlayer);

        Frames(1);
        Assert.Equal(Global("PlayerPos"), missile.m_TargetPos);
        // One frame is expected to turn the nose by 10/60 of a degree and to move the missile 1/60
        // of a unit from the origin, that is 10 degrees and 1 unit per 60 frames.
        Assert.Equal(angle - 10f / 60, Vector3.Angle(missile.transform.forward, toPlayer), 3);
        Assert.Equal(1f, missile.m_speed);
        Assert.Equal(1f / 60, missile.transform.position.magnitude, 4);

        Frames(600);
        Assert.True(missile.isArravel);
    }

    [Fact]
    public void AtPositiveZItAimsAtThePlayer()
    {
        LoadScene(4);
        Missile_Bomb_Move missile = Find<Missile_Bomb_Move>("Missile");
        missile.transform.position = new Vector3(0, 0, 1);

        Frames(1);
        Assert.Equal(Global("PlayerPos"), missile.m_TargetPos);
    }
}
