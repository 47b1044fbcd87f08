/*
 * Plays whole runs through the scene's own inputs: startRun taps the title into a run, ahead drops
 * an obstacle or car in the bull's lane, and toResult drives a run to the result screen. Timings
 * and positions are checked against game time moved by Engine.Run, with the bull covering about
 * 25.6 units in its first second. The tests share static state through the singleton managers, the
 * Engine and Console output, which is why test parallelization is turned off for the whole
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as a player meets it, on the example's scene, frames stepped as the example steps them.
public class GameTests
{
    /// <summary>
    /// Shorthand for a manager's singleton, used only after the scene is built.
    /// </summary>
    static T mgr<T>() where T : MonoBehaviour
    {
        return SingletonMonoBehaviour<T>.Instance;
    }

    static GameScene startRun()
    {
        // One tap on the title starts a run, as TapOnTheTitleStartsARun checks.
        var scene = GameScene.Build();
        scene.Tap();
        return scene;
    }

    // Puts an obstacle or a car in the bull's lane, ahead of it.
    static ObstacleBase ahead<T>(GameScene scene, float distance = 10) where T : ObstacleBase
    {
        // Only z is offset, so the piece sits in the bull's x lane; the default 10 units is under
        // half a second at the opening speed.
        return mgr<ObstacleMgr>().Set<T>(scene.Player.transform.position + new Vector3(0, 0, distance), Quaternion.identity);
    }

    // A run that goes on for some seconds, smashes one obstacle, ending with the given score, then
    // crashes into a car.
    static GameScene toResult(int score, float seconds = 0)
    {
        var scene = startRun();
        Engine.Run(seconds);
        // A smash adds 100, so setting score - 100 ends on score once Obstacle1, 10 ahead, is hit;
        // Car1 at 20 comes after it, under a second in at 25.6 units a second, and the crash test
        // puts the result about four seconds after that, so 5 s of Run is enough.
        mgr<ScoreMgr>().SetScore(score - 100);
        ahead<Obstacle1>(scene);
        ahead<Car1>(scene, 20);
        Engine.Run(5);
        Assert.Equal(GameState.Result, mgr<GameMgr>().state);
        return scene;
    }

    [Fact]
    public void TitleShowsTheBullAtItsStartWithNoMusic()
    {
        var scene = GameScene.Build();
        Assert.Equal(GameState.Title, mgr<GameMgr>().state);
        Assert.True(mgr<GUIManagerEx>().IsOpen<TitlePanel>());
        Assert.True(scene.TitlePanel.GetSubPanel<TitleMain>().IsOpen);
        Assert.Equal(Vector3.zero, scene.Player.transform.position);
        Assert.Equal(4, scene.Player.FinalFat);
        Assert.True(scene.BullAnimation.IsPlaying("Matticate"));
        Assert.True(mgr<TitleDirection>().gameObject.activeSelf);
        Assert.False(mgr<ResultDirection>().gameObject.activeSelf);
        Assert.False(scene.Music.isPlaying);
        // The title camera turns a little each frame.
        var y = scene.TitleCamera.eulerAngles.y;
        Engine.Step();
        Assert.True(scene.TitleCamera.eulerAngles.y > y);
    }

    [Fact]
    public void TapOnTheTitleStartsARun()
    {
        var scene = startRun();
        Assert.Equal(GameState.InGame, mgr<GameMgr>().state);
        Assert.False(mgr<GUIManagerEx>().IsOpen<TitlePanel>());
        Assert.True(mgr<GUIManagerEx>().IsOpen<GamePanel>());
        Assert.Equal("0", scene.ScoreText.text);
        Assert.Equal("InGame", scene.Music.clip.name);
        Assert.True(scene.Music.isPlaying);
        Assert.True(scene.BullAnimation.IsPlaying("Run"));
        Engine.Run(1);
        // About 25.6 units in the first second, compared to one decimal place, with the camera
        // following 12 units behind.
        Assert.Equal(25.6f, scene.Player.transform.position.z, 1);
        var camera = (MainCamera)UnityEngine.Object.FindObjectOfType(typeof(MainCamera));
        Assert.Equal(-12, camera.transform.position.z - scene.Player.transform.position.z, 1);
        // By 4 s Road1, at z 0 on the title, has been moved ahead to 100, and Road2 sits at 200.
        Engine.Run(3);
        Assert.Equal(100, scene.Road1.transform.position.z);
        Assert.Equal(200, scene.Road2.transform.position.z);
    }

    [Fact]
    public void KeysAndButtonsSteerWithinTheMarkers()
    {
        var scene = startRun();
        Engine.SetKey(KeyCode.LeftArrow, true);
        // Holding left moves the bull 1 to 3 units in half a second and stops it at x -4 however
        // long it is held.
        Engine.Run(0.5f);
        Assert.InRange(scene.Player.transform.position.x, -3, -1);
        Engine.Run(2);
        Assert.Equal(-4, scene.Player.transform.position.x);
        Engine.SetKey(KeyCode.LeftArrow, false);
        // The on-screen right button steers back the other way.
        scene.GamePanel.OnPressRight();
        Engine.Run(0.5f);
        Assert.True(scene.Player.transform.position.x > -3);
        // Closing GamePanel must release the right button it was holding.
        mgr<GUIManagerEx>().Close<GamePanel>();
        Assert.False(mgr<InputMgr>().GetKey(InputKey.Right));
    }

    [Fact]
    public void WavesSpawnByScoreAtDistinctPointsAndGoBackToThePool()
    {
        var scene = startRun();
        // Put at x 4, beside the lane, and 5 ahead, so the bull passes it; 1.1 s later, about 28
        // units on, it is back in the pool and handed out again.
        var passed = mgr<ObstacleMgr>().Set<Obstacle1>(new Vector3(4, 0, 5), Quaternion.identity);
        Engine.Run(1.1f);
        Assert.False(passed.gameObject.activeSelf);
        Assert.Equal(0, mgr<ObstacleMgr>().CurrentSpawnedNum);
        Assert.Same(passed, mgr<ObstacleMgr>().Set<Obstacle1>(new Vector3(4, 0, 5), Quaternion.identity));
        // No wave by 2.9 s into the run; the first appears by 3.1 s, with one car and one obstacle
        // more than 70 units ahead.
        Engine.Run(1.8f);
        Assert.Equal(0, mgr<ObstacleMgr>().CurrentSpawnedNum);

        Engine.Run(0.2f);
        var wave = UnityEngine.Object.FindObjectsOfType<ObstacleBase>().ToList();
        Assert.Equal(1, wave.Count(o => o.IsCar));
        Assert.Equal(1, wave.Count(o => !o.IsCar));
        Assert.All(wave, o => Assert.True(o.transform.position.z > scene.Player.transform.position.z + 70));

        // At score 1000 the next wave has two cars and three obstacles on five distinct points;
        // the distance filter leaves out pieces of earlier waves the bull has come close to.
        mgr<ScoreMgr>().SetScore(1000);
        Engine.Run(3);
        wave = UnityEngine.Object.FindObjectsOfType<ObstacleBase>().Where(o => o.transform.position.z > scene.Player.transform.position.z + 70).ToList();
        Assert.Equal(2, wave.Count(o => o.IsCar));
        Assert.Equal(3, wave.Count(o => !o.IsCar));
        Assert.Equal(5, wave.Select(o => o.transform.position).Distinct().Count());
    }

    [Fact]
    public void SmashScoresAndSlimsTheBullDownToTheFloor()
    {
        var scene = startRun();
        var obstacle = ahead<Obstacle2>(scene);
        // Within 0.5 s the smash gives 100 points, the Bom sound, fat from 4 to 3.9 and the
        // RunAttack animation.
        Engine.Run(0.5f);
        Assert.Equal("100", scene.ScoreText.text);
        Assert.Equal("Bom", scene.Effects.oneShots.Last().name);
        Assert.Equal(3.9f, scene.Player.FinalFat, 3);
        Assert.True(scene.BullAnimation.IsPlaying("RunAttack"));
        Engine.Run(1);
        Assert.True(scene.BullAnimation.IsPlaying("Run"));
        // After a smash the obstacle flies up and ahead of the bull, and by 3.5 s it is back in
        // the pool.
        Assert.True(obstacle.transform.position.y > 0 && obstacle.transform.position.z > scene.Player.transform.position.z);
        Engine.Run(2);
        Assert.False(obstacle.gameObject.activeSelf);

        // Obstacle3 at score 3800 takes fat down to its 0.3 floor.
        mgr<ScoreMgr>().SetScore(3800);
        ahead<Obstacle3>(scene);
        Engine.Run(0.5f);
        Assert.Equal(0.3f, scene.Player.FinalFat);
    }

    [Fact]
    public void RoadBendsFromScore1500AndTheTitleStraightensIt()
    {
        var scene = startRun();
        // Obstacles are off so the long runs cannot end in a crash.
        mgr<ObstacleMgr>().enabled = false;
        mgr<ScoreMgr>().SetScore(1400);
        Engine.Run(20);
        // 20 s at score 1400 leaves the road straight.
        Assert.Equal(0, scene.Curve._V_CW_Bend_Y);
        mgr<ScoreMgr>().SetScore(100);
        // Runs up to 30 steps of 10 s, stopping once the bend reaches 0.1 either way; it must then
        // be between 0.1 and 15 in size, and going to the title sets it back to 0.
        for (int i = 0; i < 30 && Math.Abs(scene.Curve._V_CW_Bend_Y) < 0.1f; i++)
        {
            Engine.Run(10);
        }
        Assert.InRange(Math.Abs(scene.Curve._V_CW_Bend_Y), 0.1f, 15);
        mgr<GameMgr>().OnInitTitle();
        Assert.Equal(0, scene.Curve._V_CW_Bend_Y);
    }

    [Fact]
    public void CrashStopsTheBullAndShowsTheResultAfterLieDownAndTwoSeconds()
    {
        var scene = startRun();
        ahead<Car2>(scene);
        // Within 0.5 s of hitting the car the Dead sound plays and the bull lies down; its z then
        // stays put.
        Engine.Run(0.5f);
        Assert.Equal("Dead", scene.Effects.oneShots.Last().name);
        Assert.True(scene.BullAnimation.IsPlaying("LieDown"));
        var z = scene.Player.transform.position.z;
        Engine.Run(3.5f);
        Assert.Equal(z, scene.Player.transform.position.z);
        // Still in game 4 s after the car is placed and in Result by 4.5 s: the lie-down and then
        // two seconds of wait.
        Assert.Equal(GameState.InGame, mgr<GameMgr>().state);
        Engine.Run(0.5f);
        Assert.Equal(GameState.Result, mgr<GameMgr>().state);
    }

    [Fact]
    public void ResultRatesTheRunAndSwitchesStands()
    {
        var scene = toResult(2500);
        Assert.False(mgr<GUIManagerEx>().IsOpen<GamePanel>());
        Assert.True(mgr<GUIManagerEx>().IsOpen<ResultPanel>());
        // The rating is the score over 1000 with one decimal: 2500 gives 2.5 and 100 gives 0.1.
        Assert.Equal("SCORE 2500\nRATING 2.5", scene.ResultText.text);
        // The result text stays hidden at first and shows by 1.6 s; meanwhile the fat stand is up
        // at scale 4 with FatSingle playing.
        Assert.False(scene.ResultText.gameObject.activeSelf);
        Assert.True(scene.FatStand.gameObject.activeSelf);
        Assert.Equal(4, scene.FatStand.transform.localScale.x);
        Assert.Equal("FatSingle", scene.Music.clip.name);
        Engine.Run(1.6f);
        Assert.True(scene.ResultText.gameObject.activeSelf);
        // By 6.6 s the slim stand at scale 1.5 has replaced it, SlimSingle plays and the logo is
        // visible.
        Engine.Run(5);
        Assert.True(scene.SlimStand.gameObject.activeSelf && !scene.FatStand.gameObject.activeSelf);
        Assert.Equal(1.5f, scene.SlimStand.transform.localScale.x);
        Assert.Equal("SlimSingle", scene.Music.clip.name);
        Assert.True(scene.Logo.gameObject.activeSelf && scene.Logo.color.a > 0);
    }

    [Fact]
    public void ShareLogsTheTextAndOpensTheTweetUrl()
    {
        var scene = toResult(100);
        // Console output is captured and put back in finally, so later tests do not write into
        // this StringWriter even if the share call throws.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            scene.ResultPanel.OnPressShareButton();
        }
        finally
        {
            Console.SetOut(console);
        }
        var text = "I ran as a bull!\nSCORE 100\nRATING 0.1";
        Assert.Contains(text, output.ToString());
        // The logged share text must also appear url-encoded in the tweet link, which shows on the
        // console as an OpenURL line.
        Assert.Contains("OpenURL: http://twitter.com/?status=" + WebUtility.UrlEncode(text), output.ToString());
    }

    [Fact]
    public void TapOnTheResultGoesBackToTheTitleAndANewRunPlays()
    {
        // Running 4 s first takes the bull and road well away from their start, so the reset after
        // the tap is visible.
        var scene = toResult(100, 4);
        scene.Tap();
        Assert.Equal(GameState.Title, mgr<GameMgr>().state);
        Assert.False(mgr<GUIManagerEx>().IsOpen<ResultPanel>());
        Assert.False(scene.Music.isPlaying);
        Assert.Equal(0, mgr<ObstacleMgr>().CurrentSpawnedNum);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ObstacleBase>());
        Assert.Equal(Vector3.zero, scene.Player.transform.position);
        Assert.Equal(4, scene.Player.FinalFat);
        Assert.Equal(0, scene.Road1.transform.position.z);
        // Time.timeScale is back to 1 on the title.
        Assert.Equal(1, Time.timeScale);
        // A second tap starts a fresh run at the opening speed.
        scene.Tap();
        Engine.Run(1);
        Assert.Equal(GameState.InGame, mgr<GameMgr>().state);
        Assert.Equal(25.6f, scene.Player.transform.position.z, 1);
    }
}
