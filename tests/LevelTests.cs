using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void TheLevelGrowsPieceByPieceToTheGoalWithCoinsAndBlocksOnActiveSpawns()
    {
        GameObject level = Level();
        LevelGenerator first = Scenes.BuildLevelPieces(level, 250f, 350f);
        // Activation sends Awake and OnEnable to all behaviours below the root in creation order;
        // Start follows at the beginning of the next frame.
        level.SetActive(true);
        // 1.5 s is 90 frames and 75 fixed steps, which is time for the pieces to be placed one
        // after another.
        Host.Run(1.5f);
        FloorManager floor = first.floori;
        // Single throws unless exactly one object in nextFloor is active, so this line also checks
        // that only one next piece was taken from the pool.
        LevelGenerator next = floor.nextFloor.Single(p => p.activeSelf).GetComponent<LevelGenerator>();
        LevelGenerator goal = floor.goalBlock.GetComponent<LevelGenerator>();
        // Assert.Equal goes through Vector3.Equals, which treats points closer than 1e-5 as equal,
        // so small float drift still passes.
        Assert.Equal(new Vector3(350f, 0f, 0f), next.transform.position);
        Assert.True(next.lastPiece);
        Assert.True(goal.gameObject.activeSelf);
        Assert.Equal(new Vector3(450f, 0f, 0f), goal.transform.position);

        Assert.Single(first.geoOne, g => g.activeSelf);
        Assert.True(first.geoTwo[0].activeSelf);
        Assert.True(next.geoCheckPoint[0].activeSelf);
        Assert.DoesNotContain(next.geoOne, g => g.activeSelf);

        LevelGenerator[] pieces = { first, next, goal };
        // Only spawn points whose objects are active in the hierarchy count, since switched-off
        // variants keep their spawn transforms.
        Vector3[] coinSpots = pieces.SelectMany(p => p.coinSpawns).Where(s => s.gameObject.activeInHierarchy).Select(s => s.position).ToArray();
        Vector3[] coins = floor.conCoins.Where(c => c.activeSelf).Select(c => c.transform.position).ToArray();
        // Equal counts plus every coin standing on some active spot means each active coin belongs
        // to one of these spawn points.
        Assert.Equal(coinSpots.Length, coins.Length);
        Assert.All(coins, c => Assert.Contains(c, coinSpots));
        Vector3[] blockSpots = pieces.SelectMany(p => p.blockSpawns).Where(s => s.gameObject.activeInHierarchy).Select(s => s.position).ToArray();
        // Both sides are sorted by x, so the order in which the pool handed out blocks does not
        // matter.
        Assert.Equal(blockSpots.OrderBy(b => b.x), floor.conBlocks.Where(b => b.activeSelf).Select(b => b.transform.position).OrderBy(b => b.x));

        // A piece that the pool hands out again fills its spawn points again.
        foreach (GameObject item in floor.conCoins.Concat(floor.conBlocks))
        {
            // Every coin and block goes back to the pool first, so the refill below can take them
            // again.
            item.SetActive(false);
        }
        // Turning the piece off and on sends OnDisable and then OnEnable; Awake is not sent again,
        // because the behaviour is already awoken.
        first.gameObject.SetActive(false);
        first.gameObject.SetActive(true);
        Host.Run(1.5f);
        // Every possible spawn point of the reused piece must carry an active coin, not only one
        // chosen variant.
        Assert.All(first.possibleSpanws, s => Assert.Contains(floor.conCoins, c => c.activeSelf && c.transform.position == s.position));
        Assert.All(first.possibleBSpawns, s => Assert.Contains(floor.conBlocks, b => b.activeSelf && b.transform.position == s.position));
    }

    [Fact]
    public void TheLanternRisesOnEveryTouchAndSoundsOnlyOnTheFirst()
    {
        GameObject level = Level();
        Checkpoint lantern = Scenes.Lantern(level, 0f);
        // The player starts 5 units away, so no trigger fires before the test moves it onto the
        // lantern.
        GameObject player = Scenes.Player(level, 5f, 0f);
        level.SetActive(true);
        AudioSource sound = lantern.GetComponent<AudioSource>();
        player.transform.position = new Vector3(0f, 0f, 0f);
        // 0.1 s is 6 frames and 5 fixed steps, enough for the overlap to raise OnTriggerEnter2D.
        Host.Run(0.1f);
        Assert.True(sound.isPlaying);
        // Stopping the sound here lets the last assertion show that the second touch did not start
        // it again.
        sound.Stop();
        // Moving away ends the overlap (OnTriggerExit2D), so moving back gives a fresh Enter and
        // the second "rise".
        player.transform.position = new Vector3(5f, 0f, 0f);
        Host.Run(0.1f);
        player.transform.position = new Vector3(0f, 0f, 0f);
        Host.Run(0.1f);
        Assert.Equal(new[] { "rise", "rise" }, lantern.GetComponent<Animator>().triggers);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void AWalkerTurnsAtAWallAndAtALedge()
    {
        GameObject level = Level();
        GameObject ground = Scenes.Obj("Ground", level, 5f, -1f);
        ground.layer = LayerMask.NameToLayer("Ground");
        Scenes.Box(ground, 10f, 1f);
        GameObject wall = Scenes.Obj("Wall", level, 2f, 0f);
        wall.layer = ground.layer;
        Scenes.Box(wall, 1f, 4f);
        Transform walker = Scenes.Enemy(level, 5f).transform;
        level.SetActive(true);
        // Both extremes start at the spawn x of 5 and then track the walker over 600 frames, which
        // is 10 s.
        float min = 5f, max = 5f;
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            min = Math.Min(min, walker.position.x);
            max = Math.Max(max, walker.position.x);
        }
        // The lower bound lies just right of the wall and the upper bound near the ground's end,
        // showing that the walker turned at both.
        Assert.InRange(min, 2.9f, 3.2f);
        Assert.InRange(max, 9.5f, 10f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AFireBallOrThePlayerOnTheWeakPointKillsLordHelmi(bool byFire)
    {
        GameObject level = Level();
        GameObject player = Scenes.Player(level, -20f, 0f);
        CameraFollow cam = Scenes.Add<CameraFollow>("Camera", level);
        LordHelmi helmi = Scenes.Enemy(level, 0f);
        if (byFire)
        {
            Scenes.FireBall(level, player.GetComponent<PlayerControl>(), -3f).origin = new Vector3(-3f, 0.6f, 0f);
        }
        level.SetActive(true);
        // One frame first lets Start run everywhere before the player is moved onto the enemy.
        Host.Frame();
        if (!byFire)
        {
            player.transform.position = new Vector3(0f, 0.8f, 0f);
        }
        Host.Run(0.2f);
        AudioSource sound = helmi.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        // A walk speed of 0 shows that the enemy stopped moving after the hit.
        Assert.Equal(0f, helmi.GetComponent<EnemyWalker>().walkSpeed);
        Assert.NotEqual(player.transform.position, cam.transform.position);
        sound.Stop();
        // With hitPlayer set, the next frame must not play the death sound again.
        helmi.wp.hitPlayer = true;
        Host.Frame();
        Assert.False(sound.isPlaying);
        Host.Run(2.4f);
        // GameObject.Find skips destroyed and inactive objects, so this passes whether the enemy
        // was destroyed or only switched off within the 2.4 s (144 frames).
        Assert.Null(GameObject.Find("Lord Helmi"));
    }

    [Theory]
    [InlineData("Wall")]
    [InlineData("Trigger")]
    [InlineData("WeakPoint")]
    public void AFireBallFliesTheWayThePlayerFacesAndExplodesOnAWallTriggerOrWeakPoint(string tag)
    {
        GameObject level = Level();
        PlayerControl control = Scenes.Player(level, -20f, 0f).GetComponent<PlayerControl>();
        FireBall ball = Scenes.FireBall(level, control, 0f);
        // The target is given only a box and a tag, so each case differs in its tag alone.
        Scenes.Box(Scenes.Obj("Target", level, 10f, 0f), 1f, 4f).gameObject.tag = tag;
        level.SetActive(true);
        Host.Run(0.5f);
        // A speed of 0, a hidden sprite and a playing explosion show that the ball stopped on
        // contact instead of passing through the target.
        Assert.Equal(0f, ball.speed);
        Assert.InRange(ball.transform.position.x, 9f, 11f);
        Assert.True(ball.explosion.isPlaying);
        Assert.False(ball.spriti.enabled);
        Host.Run(2f);
        // 2 s after the explosion the ball has switched itself off, ready for reuse.
        Assert.False(ball.gameObject.activeSelf);

        control.facingRight = false;
        // Reactivating the ball with facingRight false must launch it to the left: after 0.1 s it
        // lies between x −5 and −1.
        ball.gameObject.SetActive(true);
        Host.Run(0.1f);
        Assert.InRange(ball.transform.position.x, -5f, -1f);
        Assert.True(ball.spriti.enabled);
    }

    [Fact]
    public void AHeartCanBeTakenOnlyAfterHalfASecondAndGivesOneHealthUpToTheMaximum()
    {
        GameObject level = Level();
        PlayerHealth health = Scenes.Player(level, 0f, 0f).GetComponent<PlayerHealth>();
        HeartScript heart = Scenes.Heart(level, 5f);
        level.SetActive(true);
        health.health = 2;
        health.transform.position = new Vector3(5f, 0f, 0f);
        // A touch during the first 0.2 s leaves health at 2, so the heart cannot be taken that
        // early.
        Host.Run(0.2f);
        Assert.Equal(2, health.health);
        // Leaving ends the overlap, so the return at 1150 (0.7 s in all) gives a new
        // OnTriggerEnter2D.
        health.transform.position = new Vector3(0f, 0f, 0f);
        Host.Run(0.5f);
        health.transform.position = new Vector3(5f, 0f, 0f);
        Host.Run(0.1f);
        Assert.Equal(3, health.health);
        Assert.True(heart.heartsprite.activeSelf);
        // At 3 a further HealthUp keeps health at 3, which is the cap this test expects.
        health.HealthUp();
        Assert.Equal(3, health.health);
        Host.Run(1f);
        // One second after the heart was taken, no active object named Heart is left.
        Assert.Null(GameObject.Find("Heart"));
    }

    [Fact]
    public void ASteppedOnBlockShakesFallsAndComesBackReadyAgain()
    {
        GameObject level = Level();
        InstableBlock block = Scenes.Block(level, 0f, -1f);
        Transform player = Scenes.Player(level, 5f, 0f).transform;
        level.SetActive(true);
        Animator anim = block.GetComponent<Animator>();
        Rigidbody2D body = block.GetComponent<Rigidbody2D>();
        player.position = new Vector3(0f, 0f, 0f);
        Host.Run(0.2f);
        // 0.2 s on the block gives exactly one "shake" trigger.
        Assert.Equal(new[] { "shake" }, anim.triggers);
        Host.Run(0.5f);
        // 0.7 s after the touch, the block is no longer kinematic, so it is falling.
        Assert.False(body.isKinematic);
        // Rigidbody2D in the stub never moves a body by its velocity, so the fall is simulated by
        // setting position and velocity by hand.
        block.transform.position = new Vector3(0f, -6f, 0f);
        body.velocity = new Vector2(0f, -9f);
        player.position = new Vector3(5f, 0f, 0f);
        Host.Run(0.5f);
        // After the fall both colliders are off, so nothing can stand on the block.
        Assert.False(block.boxi.enabled);
        Assert.False(block.boxo.enabled);
        Host.Run(2.5f);
        // Three seconds after the fall the block is back at its start, kinematic, at rest and
        // solid again.
        Assert.Equal(new Vector3(0f, -1f, 0f), block.transform.position);
        Assert.True(body.isKinematic);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.True(block.boxi.enabled);
        player.position = new Vector3(0f, 0f, 0f);
        Host.Run(0.2f);
        // A second touch must shake again, which proves the reset also made the block ready to
        // trigger anew.
        Assert.Equal(new[] { "shake", "spawn", "shake" }, anim.triggers);
    }

    [Fact]
    public void APlatformGoesBackAndForthAndAPlayerTriggeredOneCarriesThePlayer()
    {
        GameObject level = Level();
        MovingPlatform free = Scenes.Platform(level, 0f, 4f);
        MovingPlatform waiting = Scenes.Platform(level, 20f, 24f);
        waiting.playerTriggered = true;
        // The player starts at x 30, away from both platforms, so neither has been touched yet.
        Transform player = Scenes.Player(level, 30f, -0.5f).transform;
        level.SetActive(true);
        Host.Run(3f);
        // After 3 s the free platform is near the middle of its path and p2 is set, which this
        // test takes as travelling back.
        Assert.InRange(free.transform.position.x, 1.5f, 2.5f);
        Assert.True(free.p2);
        // The waiting platform has not moved while nobody stood on it.
        Assert.Equal(20f, waiting.transform.position.x);

        player.position = new Vector3(20f, -0.5f, 0f);
        Host.Run(1f);
        // Standing on the platform makes it the player's parent, so the player rides along with
        // it.
        Assert.Same(waiting.transform, player.parent);
        Assert.InRange(waiting.transform.position.x, 21.5f, 22.5f);
        // The player's x must match the platform's x to 3 decimal places.
        Assert.Equal(waiting.transform.position.x, player.position.x, 3);

        player.position = new Vector3(30f, -0.5f, 0f);
        Host.Run(0.1f);
        // Stepping off clears the parent.
        Assert.Null(player.parent);
        float stopped = waiting.transform.position.x;
        Host.Run(1f);
        // Without a rider the triggered platform stands still.
        Assert.Equal(stopped, waiting.transform.position.x);
    }

    [Fact]
    public void TheCameraFollowsThePlayerAtItsOffsetAndShakes()
    {
        GameObject level = Level();
        Transform player = Scenes.Player(level, 0f, 0f).transform;
        CameraFollow cam = Scenes.Add<CameraFollow>("Camera", level);
        cam.offset = new Vector3(0f, 2f, -10f);
        level.SetActive(true);
        // Half a second lets every Start run and the camera settle.
        Host.Run(0.5f);
        player.position = new Vector3(7f, 1f, 0f);
        Host.Frame();
        // One frame later the camera sits at the player plus the offset: (7, 1, 0) + (0, 2, −10) =
        // (7, 3, −10).
        Assert.Equal(new Vector3(7f, 3f, -10f), cam.transform.position);
        CameraFollow.ShakeCamera(0.5f, 0.2f);
        Host.Frame();
        Assert.NotEqual(new Vector3(7f, 3f, -10f), cam.transform.position);
        // The shake moves the camera away from the target, but by less than 0.5 in x.
        Assert.InRange(cam.transform.position.x, 6.5f, 7.5f);
        Host.Run(0.3f);
        // After 0.3 s the shake has ended, and the camera is back exactly on the player plus the
        // offset.
        Assert.Equal(new Vector3(7f, 3f, -10f), cam.transform.position);
    }
}
