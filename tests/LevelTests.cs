/*
 * Drives a small level through the stub host and checks the bird's rules frame by frame: steering
 * by click or touch, death on leaving the view or being hit, the retry delay and reset, return
 * triggers, traps, the moving wall and the cameras. xUnit makes a new instance for each test, so
 * the constructor builds the scene fresh every time. Timings follow from 0.02 s per step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {
	readonly Camera cam;
	readonly TrapManager traps;
	readonly Movement bird;

	// A level as Scene1 holds it: camera, trap manager, the bird over a backdrop that taps hit.
	public LevelTests() {
		cam = Add<Camera>("Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		// With the camera at y 0, a half-height of 240 shows y from -240 to 240.
		cam.orthographicSize = 240;
		traps = Add<TrapManager>("Traps");
		traps.tag = "TrapManager";
		traps.TrapResetList = new TrapReturnToStart[0];
		Add<BoxCollider>("Backdrop", 0, 0, 5000).transform.position = new Vector3(0, 0, 10);
		bird = Add<Movement>("Bird", 50, 0, 20);
		bird.tag = "Player";
		bird.rigidbody = bird.gameObject.AddComponent<Rigidbody>();
		bird.gameObject.AddComponent<BoxCollider>();
		bird.gameObject.AddComponent<MeshRenderer>();
		bird.cam = cam;
		bird.StartPosition = Point("Start");
		bird.Speed = 200;
		bird.animSprite = bird.gameObject.AddComponent<tk2dAnimatedSprite>();
		bird.animSprite.clips.AddRange(new[] { new tk2dClip { name = "Idle" }, new tk2dClip { name = "Panic", length = 0.5f }, new tk2dClip { name = "Death" } });
		(bird.NGUIButton, bird.NGUIBtnComplete, bird.NGUIBtnComplete2, bird.NGUIBtnRtnToMain) = (Hidden("Retry"), Hidden("Complete"), Hidden("Complete2"), Hidden("ToMenu"));
		bird.CollisionSound = bird.gameObject.AddComponent<AudioSource>();
		// The stub's isPlaying stays true once Play has been called, so a false tapSound later
		// means no tap sound played at any point in that test.
		bird.tapSound = bird.gameObject.AddComponent<AudioSource>();
		bird.HelpMoveText = new GameObject("Help");
	}

	/// <summary>
	/// Places a gravity-free boulder with a reset point on the same spot and makes it the trap
	/// manager's only reset entry.
	/// </summary>
	TrapReturnToStart Boulder(float x, float y) {
		BoulderMovement boulder = Add<BoulderMovement>("Boulder", x, y, 40);
		boulder.gameObject.AddComponent<Rigidbody>().useGravity = false;
		boulder.gameObject.AddComponent<BoxCollider>();
		TrapReturnToStart reset = boulder.gameObject.AddComponent<TrapReturnToStart>();
		(reset.ResetObject, reset.ResetLocation) = (boulder.transform, Point("BoulderStart", x, y));
		traps.TrapResetList = new[] { reset };
		return reset;
	}

	[Fact]
	public void ClickOrTouchPushesTheBirdTowardItAndItFacesThatWay() {
		EngineHost.Step();
		// The bird is added at x 50; after the first frame it is expected at the start point's x
		// 0.
		Assert.Equal(0, bird.transform.position.x);
		Assert.True(bird.HelpMoveText.activeSelf);
		EngineHost.Step(20);
		// Gravity stays off through these 21 frames because the player has not steered yet.
		Assert.False(bird.rigidbody.useGravity);

		// The click at x 600 should push the bird right and the later touch at x 0 should push it
		// left; the sign of the x scale shows which way it faces.
		EngineHost.Click(600, 240);
		EngineHost.Step(10);
		Assert.True(bird.rigidbody.useGravity);
		Assert.True(bird.rigidbody.velocity.x > 0);
		Assert.True(bird.transform.localScale.x > 0);
		Assert.False(bird.HelpMoveText.activeSelf);

		EngineHost.Touch(0, 240, TouchPhase.Began);
		// After 100 frames (2 s) of pushing left, the speed should be near the limit. With Speed
		// 200, one step's push adds up to 200 × 0.02 = 4, which is the slack allowed below
		// -VelocityLimit.
		EngineHost.Step(100);
		Assert.True(bird.tapSound.isPlaying);
		Assert.True(bird.transform.localScale.x < 0);
		// The limit is set before the step's own push.
		Assert.InRange(bird.rigidbody.velocity.x, -bird.VelocityLimit - bird.Speed * EngineHost.FixedStep, -bird.VelocityLimit / 2);
	}

	[Fact]
	public void LeavingTheViewKillsTheBirdAndShowsRetryTwoSecondsLater() {
		EngineHost.Step();
		// The first step put the bird's renderer in view. y 1000 lies beyond the 240 half-height
		// plus half the bird, so the host reports it leaving on the next step.
		bird.transform.position = new Vector3(0, 1000, 0);
		EngineHost.Step();
		Assert.False(bird.Alive);
		Assert.True(bird.CollisionSound.isPlaying);
		Assert.True(bird.animSprite.IsPlaying(bird.animSprite.GetClipByName("Death")));
		// 95 steps are 1.9 s after the death, still short of two seconds; 10 more make 2.1 s.
		EngineHost.Step(95);
		Assert.False(bird.NGUIButton.activeSelf);
		EngineHost.Step(10);
		Assert.True(bird.NGUIButton.activeSelf && bird.NGUIBtnRtnToMain.activeSelf);
		EngineHost.Touch(600, 240, TouchPhase.Began);
		EngineHost.Step();
		Assert.False(bird.tapSound.isPlaying);
	}

	[Fact]
	public void RetryPutsBirdCameraAndTrapsBack() {
		TrapReturnToStart trap = Boulder(300, 200);
		// This FollowPlayer has no player, so its LateUpdate leaves the camera alone; only the
		// retry can bring the camera back.
		cam.gameObject.AddComponent<FollowPlayer>();
		EngineHost.Step();
		// The stub calls StartMovement on every behaviour of the boulder that has it and skips the
		// rest.
		trap.gameObject.SendMessage("StartMovement");
		// Sends the bird out of view below and moves the camera aside, so the retry has bird,
		// camera and trap to put back.
		bird.transform.position = new Vector3(0, -1000, 0);
		cam.transform.position = new Vector3(500, 0, -10);
		// 110 steps are 2.2 s, past the two-second wait before the retry button shows.
		EngineHost.Step(110);
		bird.StartButtonHit();
		EngineHost.Step();
		Assert.True(bird.Alive);
		Assert.False(bird.NGUIButton.activeSelf);
		// Compared to one decimal place, because one frame of physics runs after the retry.
		Assert.Equal(0, bird.transform.position.magnitude, 1);
		Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);
		Assert.Equal(200, trap.transform.position.y, 0);
	}

	[Fact]
	public void OnlyAPlayerEnteringAReturnTriggerIsSentBack() {
		// The other body starts 100 above the trigger, so its overlap is new on the step after the
		// move; the stub sends enter messages only for pairs that were not touching on the step
		// before.
		Add<TriggerWithPlayer>("Return", 200, 0, 40).gameObject.AddComponent<BoxCollider>().isTrigger = true;
		Rigidbody other = Add<Rigidbody>("Other", 200, 100, 10);
		other.useGravity = false;
		other.gameObject.AddComponent<BoxCollider>();
		EngineHost.Step();
		bird.transform.position = other.transform.position = new Vector3(200, 0, 0);
		EngineHost.Step();
		Assert.Equal(0, bird.transform.position.x, 1);
		Assert.Equal(200, other.transform.position.x);
	}

	[Fact]
	public void CompleteButtonsStopSteeringAndTheMenuButtonLoadsTheMenu() {
		EngineHost.Step();
		bird.DisplayButtonComplete();
		Assert.True(bird.NGUIBtnComplete.activeSelf && bird.NGUIBtnComplete2.activeSelf);
		EngineHost.Touch(600, 240, TouchPhase.Began);
		EngineHost.Step();
		Assert.False(bird.tapSound.isPlaying);
		bird.CompleteButtonHit2();
		Assert.False(bird.NGUIBtnComplete.activeSelf || bird.NGUIBtnComplete2.activeSelf);
		EngineHost.Touch(600, 240, TouchPhase.Began);
		EngineHost.Step();
		Assert.True(bird.tapSound.isPlaying);
		bird.CompleteButtonHit();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TriggeredBoulderFallsFasterKillsTheBirdAndResetsInPlace() {
		// The boulder hangs at y 60 above the bird's start with gravity off.
		TrapReturnToStart trap = Boulder(0, 60);
		TrapTrigger trigger = Add<TrapTrigger>("Trigger", -200, 0, 20);
		trigger.TrapToTrigger = trap.gameObject;
		trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		// A gravity-free body, not the bird, enters the trigger, so the trap is expected to spring
		// for any rigidbody.
		Rigidbody body = Add<Rigidbody>("Body", -200, 100, 10);
		body.useGravity = false;
		body.gameObject.AddComponent<BoxCollider>();
		EngineHost.Step();
		Assert.Equal(60, trap.transform.position.y);
		body.transform.position = new Vector3(-200, 0, 0);
		EngineHost.Step(2);
		float speed = trap.GetComponent<Rigidbody>().velocity.y;
		Assert.True(speed < 0);
		EngineHost.Step(5);
		// The speed after 5 more steps must be greater than after 2, so the fall has to
		// accelerate, not just move at a steady rate.
		Assert.True(trap.GetComponent<Rigidbody>().velocity.y < speed);
		EngineHost.Step(30);
		// 30 more steps (0.6 s) should bring the boulder down onto the bird at the start point.
		Assert.False(bird.Alive);
		trap.ReturnToStart();
		EngineHost.Step(10);
		// After ReturnToStart and 10 steps, the boulder should be back at y 60 to whole units.
		Assert.Equal(60, trap.transform.position.y, 0);
	}

	[Fact]
	public void WallTurnsNearEachEnd() {
		MovingWall wall = Add<MovingWall>("Wall");
		(wall.start, wall.stop) = (Point("WallStart"), Point("WallStop", 20));
		List<float> xs = Enumerable.Range(0, 150).Select(i => { EngineHost.Step(); return wall.transform.position.x; }).ToList();
		// Over 150 steps (3 s) the wall should turn before reaching its stop, peaking between 17
		// and 17.2, and end between 2.8 and 5.
		Assert.InRange(xs.Max(), 17, 17.2f);
		Assert.InRange(xs.Last(), 2.8f, 5);
	}

	[Fact]
	public void CamerasSizeToTheScreenAskFor1080pAndFollowThePlayer() {
		StationaryCam stationary = cam.gameObject.AddComponent<StationaryCam>();
		(stationary.cam, stationary.PixelSize) = (cam, 2);
		cam.gameObject.AddComponent<FollowPlayer>().player = bird.transform;
		EngineHost.Step();
		// With PixelSize 2, StationaryCam should replace the constructor's 240 with 120.
		Assert.Equal(120, cam.orthographicSize);
		EngineHost.Click(700, 240);
		EngineHost.Step(30);
		Assert.True(bird.transform.position.x > 10);
		// FollowPlayer copies only x, so the camera keeps y 0 and z -10.
		Assert.Equal(new Vector3(bird.transform.position.x, 0, -10), cam.transform.position);
		Add<ResizeCam>("Resize");
		// One frame with a ResizeCam should set the screen to 1920 by 1080.
		EngineHost.Step();
		Assert.Equal((1920, 1080), (Screen.width, Screen.height));
	}
}
