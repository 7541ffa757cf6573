/*
 * Plays real runs through touch input and frames, and checks movement, scoring, jumping, curves,
 * the boost dialog and death. A touch at x 300 counts as the left side and one at 1500 as the
 * right side. Held touches steer, and a second finger can make the runner jump. Waits that depend
 * on the runner use frame loops with a cap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static MainCharacter Runner => MainCharacter._this;

    /// <summary>Presses start and waits for the runner to set off.</summary>
    static void StartRun()
    {
        HudController.Instance.OnButtonStartClick();
        Player.Run(1f);
        Assert.True(Runner._isRunning);
    }

    [Fact]
    public void HoldingLeftRunsForwardAndToTheLeftAndScores()
    {
        Game.Load();
        StartRun();
        Vector3 before = Runner._transform.position;

        // Holding the left side for one second moves the runner more than 8 units forward and more
        // than 3 to the left, and the top bar shows the same score as _score.
        Player.Touch(0, 300, 500, TouchPhase.Began);
        Player.Run(1f);
        Player.Touch(0, 300, 500, TouchPhase.Ended);
        Player.Frame();

        Vector3 after = Runner._transform.position;
        Assert.True(after.z > before.z + 8f);
        Assert.True(after.x < before.x - 3f);
        Assert.True(Runner._score > 10);
        Assert.Equal(Runner._score.ToString(), MainTopHud.Instance._strScore.text);
        Assert.False(Runner.IsDie());
    }

    [Fact]
    public void ASecondFingerJumpsOnlyWithinAFifthOfASecond()
    {
        Game.Load();
        StartRun();

        Player.Touch(0, 300, 500, TouchPhase.Began);
        Player.Frame();
        // A second finger one frame after the first makes the runner jump; 0.25 seconds later it
        // does not, so the jump window lies between the two.
        Player.Touch(1, 1500, 500, TouchPhase.Began);
        Player.Frame(5);
        Assert.True(Runner._transform.position.y > 0f);
        Player.Touch(0, 300, 500, TouchPhase.Ended);
        Player.Touch(1, 1500, 500, TouchPhase.Ended);
        Player.Run(1f);
        Assert.True(Runner._isGround);

        Player.Touch(0, 300, 500, TouchPhase.Began);
        Player.Run(0.25f);
        Player.Touch(1, 1500, 500, TouchPhase.Began);
        Player.Frame(5);
        Assert.Equal(0f, Runner._transform.position.y);
        Assert.True(Runner._isGround);
    }

    [Fact]
    public void AFingerKeepsItsSideAndItsReleaseCountsAnywhere()
    {
        Game.Load();
        StartRun();

        Player.Touch(0, 300, 500, TouchPhase.Began);
        Player.Run(0.5f);
        // A finger that began on the left and slides right still counts as left, and its release
        // clears both sides wherever it ends.
        Player.Touch(0, 1500, 500, TouchPhase.Moved);
        Player.Frame();
        Player.Touch(0, 1500, 500, TouchPhase.Ended);
        Player.Frame();
        Assert.False(Runner._isTouchLeft || Runner._isTouchRight);

        // A finger released after moving down (y 500 to 100) leaves the left flag clear.
        Player.Touch(1, 300, 500, TouchPhase.Began);
        Player.Frame();
        Player.Touch(1, 300, 100, TouchPhase.Moved);
        Player.Frame();
        Player.Touch(1, 300, 100, TouchPhase.Ended);
        Player.Frame();
        Assert.False(Runner._isTouchLeft);
    }

    [Fact]
    public void TheRunnerFollowsACurveRoundToItsEnd()
    {
        Game.Load();
        // Reseeds the road until its second segment is a turn; that segment's End transform is the
        // exit the runner must reach.
        Game.RoadWhere(roads => roads[1].name.Contains("Turn"));
        Transform end = SegmentManager._this._listSegment[1].transform.Find("End");
        StartRun();
        for (int frame = 0; Runner._curve == null && frame < 600; frame++)
            Player.Frame();
        PathModelCurve curve = Runner._curve;
        Vector3 center = curve._circleCenter.position;
        float radius = Vector3.Distance(Runner._transform.position, center);

        // The wait is half of 9·π/2 divided by the current speed, which is half a quarter arc of
        // radius 9; by then the heading should be 45° within 3° and the distance to the centre
        // unchanged.
        Player.Run(9f * Mathf.PI / 2f / 2f / Runner._currentSpeedMove);
        Assert.Equal(45f, Mathf.Abs(Mathf.DeltaAngle(0f, Runner._transform.eulerAngles.y)), 3f);
        Assert.Equal(radius, Vector3.Distance(Runner._transform.position, center), 1);

        for (int frame = 0; Runner._curve != null && frame < 600; frame++)
            Player.Frame();
        // Leaving the curve puts the runner within 0.5 units of End, facing its direction.
        Assert.Equal(end.eulerAngles.y, Runner._transform.eulerAngles.y, 1);
        Assert.True(Vector3.Distance(end.position, Runner._transform.position) < 0.5f);
        Assert.False(Runner.IsDie());
    }

    [Fact]
    public void TheBoostDialogComesFirstFromTheThirdPlayAndItsRunButtonStarts()
    {
        Game.Load(null, save => { save.StateTutorial = SaveGame.StateTutorial.Complete; save._countPlay = 3; });

        HudController.Instance.OnButtonStartClick();
        Player.Frame();
        // From the third play, the start button shows the Sellect_Run dialog first. StartGameClick
        // alone does not start the run; the dialog's Run button does, and it counts the play (3 to
        // 4).
        Assert.Equal(Dialog.TypeDialog.Sellect_Run, HudController.Instance._dialog._type);
        HudController.Instance.StartGameClick();
        Player.Run(1f);
        Assert.False(Runner._isRunning);

        HudController.Instance._dialog.OnButtonRun();
        Player.Run(1.5f);
        Assert.True(Runner._isRunning);
        Assert.Equal(4, SaveGame._this.dataSaveDetail._countPlay);
    }

    [Fact]
    public void FallingOffThePathOrHittingAnObstacleEndsTheRun()
    {
        Game.Load();
        StartRun();
        // Holding right from the start runs off the path: after 3 seconds the runner is dead below
        // y -4 and no longer moves forward.
        Player.Touch(0, 1500, 500, TouchPhase.Began);
        Player.Run(3f);
        Assert.True(Runner.IsDie());
        Assert.True(Runner._transform.position.y < -4f);
        float z = Runner._transform.position.z;
        Player.Run(1f);
        Assert.Equal(z, Runner._transform.position.z);

        Game.Load();
        Game.RoadWhere(Game.WithRock);
        StartRun();
        Transform rock = SegmentManager._this._listSegment.SelectMany(r => r.GetComponentsInChildren<Obstacle>()).First().transform;
        // Puts the runner 3 units before the first obstacle, facing the same way, so half a second
        // of running hits it.
        Runner._transform.position = rock.position - rock.forward * 3f;
        Runner._transform.rotation = rock.rotation;
        Player.Run(0.5f);
        Assert.True(Runner.IsDie());
    }
}
