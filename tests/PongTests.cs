/*
 * Checks the pong game: serving a ball, its sounds and scoring, paddles moved by keys and by the
 * AI, and the pause and exit keys. The constructor puts the GameStateManager on a camera. It also
 * makes a ball prefab whose BallBehavior has speed 20, a maxAngle of 20 and three clips. The tests
 * then place tagged boxes on the ball's path.
 */
using UnityEngine;
using Xunit;

public class PongTests {
	readonly GameStateManager game;
	/// <summary>
	/// These clips are made by field initialisers, which run before the constructor's Engine.Reset.
	/// </summary>
	readonly AudioClip paddleHit = Scene.Clip("paddle"), wallHit = Scene.Clip("wall"), goal = Scene.Clip("goal");

	public PongTests() {
		Engine.Reset();
		GameObject camera = Scene.Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		game = camera.AddComponent<GameStateManager>();
		// The ball is kept as a prefab, and the first test checks that no Ball-tagged object
		// exists before a serve.
		GameObject ball = Engine.Prefab(Scene.Make("PongBall", "Ball"));
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<AudioSource>();
		BallBehavior behavior = ball.AddComponent<BallBehavior>();
		behavior.speed = 20;
		behavior.maxAngle = 20;
		behavior.paddleHit = paddleHit;
		behavior.wallHit = wallHit;
		behavior.goal = goal;
		game.pongBallObject = ball;
	}

	/// <summary>
	/// Presses return and runs two frames before looking the served ball up by its tag.
	/// </summary>
	GameObject Serve() {
		Engine.Press("return");
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		return GameObject.FindWithTag("Ball");
	}

	// A box three units ahead of the ball.
	static void Ahead(GameObject ball, string tag) {
		GameObject box = Scene.Make(tag, tag);
		box.AddComponent<BoxCollider>();
		// The box sits along the velocity direction. At speed 20 the ball covers the 3 units in
		// 0.15 s, within the 0.2 s run that follows.
		box.transform.position = ball.transform.position + Vector3.Normalize(ball.transform.rigidbody.velocity) * 3;
	}

	[Fact]
	public void ReturnServesABallThatSoundsOnPaddlesAndWallsAndScoresForTheOtherPlayerInAGoal() {
		Assert.Null(GameObject.FindWithTag("Ball"));
		GameObject ball = Serve();
		// The serve speed equals the speed field, 20.
		Assert.Equal(20, Vector3.Distance(ball.transform.rigidbody.velocity, Vector3.zero), 0.001);
		Assert.Equal(10, ball.transform.position.y, 0.5);

		Ahead(ball, "Paddle");
		Engine.Run(0.2f);
		Assert.True(Scene.Heard(paddleHit));
		Ahead(ball, "Wall");
		Engine.Run(0.2f);
		Assert.True(Scene.Heard(wallHit));
		Assert.False(Scene.Heard(goal));
		Assert.True(Scene.Drew("0 - 0"));
		// A ball reaching Goal1 plays the goal clip, is destroyed and moves the score text from 0
		// - 0 to 1 - 0.
		Ahead(ball, "Goal1");
		Engine.Run(0.2f);
		Assert.True(Scene.Heard(goal));
		Assert.True(ball == null);
		Assert.True(Scene.Drew("1 - 0"));

		ball = Serve();
		// Clear of the first ball's boxes.
		ball.transform.position = new Vector3(0, 100, 0);
		Ahead(ball, "Goal2");
		Engine.Run(0.2f);
		Assert.True(ball == null);
		Assert.True(Scene.Drew("1 - 1"));
		Assert.Equal(1, game.getScore(1));
		Assert.Equal(1, game.getScore(2));
	}

	[Fact]
	public void PlayersMoveTheirPaddlesWithinTheirLimits() {
		// Holding all four raising keys moves both paddles 0.5 in y and z each frame until they
		// stop at y 16 and z 25. The lowering keys take them down to y 4 and z -25, and x never
		// changes.
		PaddleController one = Scene.Make("Paddle1", "Paddle").AddComponent<PaddleController>();
		one.player = 1;
		one.transform.position = new Vector3(30, 10, 0);
		PaddleController two = Scene.Make("Paddle2", "Paddle").AddComponent<PaddleController>();
		two.player = 2;
		two.transform.position = new Vector3(-30, 10, 0);
		string[] keys = { "w", "d", "up", "right" };
		foreach (string key in keys) Engine.Hold(key);
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(30, 10.5f, 0.5f), one.transform.position);
		Assert.Equal(new Vector3(-30, 10.5f, 0.5f), two.transform.position);
		for (int i = 0; i < 100; i++) Engine.Frame(0.02f);
		Assert.Equal(new Vector3(30, 16, 25), one.transform.position);
		Assert.Equal(new Vector3(-30, 16, 25), two.transform.position);
		foreach (string key in keys) Engine.Release(key);
		foreach (string key in new string[] { "s", "a", "down", "left" }) Engine.Hold(key);
		for (int i = 0; i < 150; i++) Engine.Frame(0.02f);
		Assert.Equal(new Vector3(30, 4, -25), one.transform.position);
		Assert.Equal(new Vector3(-30, 4, -25), two.transform.position);
	}

	[Fact]
	public void TheAIPaddleFollowsTheBallUnlessTheGameIsPaused() {
		PaddleAI ai = Scene.Make("PaddleAI", "Paddle").AddComponent<PaddleAI>();
		ai.transform.position = new Vector3(30, 5, 10);
		GameObject ball = Serve();
		ball.transform.rigidbody.velocity = Vector3.zero;
		// With the ball stopped at (0, 8, 7), the AI paddle reaches the ball's y and z within 0.2
		// s while its x stays 30.
		ball.transform.position = new Vector3(0, 8, 7);
		// One step was taken toward the serve.
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(30, 6, 9), ai.transform.position);
		Engine.Run(0.2f);
		Assert.Equal(new Vector3(30, 8, 7), ai.transform.position);

		// Once p pauses the game, moving the ball no longer moves the paddle.
		Engine.Press("p");
		Engine.Frame(0.02f);
		ball.transform.position = new Vector3(0, 12, 0);
		Engine.Run(0.2f);
		Assert.Equal(new Vector3(30, 8, 7), ai.transform.position);
	}

	[Fact]
	public void PPausesEscapeLeavesAndTheScoreIsDrawnAtTheTop() {
		Engine.Frame(0.02f);
		Assert.True(Scene.Drew("0 - 0"));
		// Asking for player 3, who is not in the game, gives -1.
		Assert.Equal(-1, game.getScore(3));

		Engine.Press("p");
		Engine.Frame(0.02f);
		// p switches between time scale 0 with PAUSED drawn and time scale 1 without it.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Scene.Drew("PAUSED"));
		Engine.Press("p");
		Engine.Frame(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Scene.Drew("PAUSED"));
		Engine.Press("escape");
		Engine.Frame(0.02f);
		Assert.Equal("StartMenu", Application.loadedLevelName);
	}
}
