// Jobs 23 to 26 of ../shared/JOBS.md: the floor pieces. They live in floor prefabs, which are
// level art and not written, so each is built from its components as a prefab would hold it,
// instantiated into the climb, and told of its contacts as the physics would tell it.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Boot leaves the game at the title, so each piece runs there with no climb. Job26 alone climbs
/// first.
/// </summary>
public class FloorPieceJobs
{
    [Fact]
    public void Job23_LiftsAndConveyorsCarryTheirRiders()
    {
        Play.Boot();
        // A rider tagged PLAYER half a unit above the lift, which stands at the origin like every
        // piece from Play.Piece.
        Collider2D rider = Play.Body("PLAYER", 0f, 0.5f);
        GameObject lift = Play.Piece("LiftFall", go => go.AddComponent<LiftFall>());
        Play.Frames(1);
        lift.SendMessage("OnTriggerEnter2D", rider);
        Play.Frames(31);
        float sunk = lift.transform.position.y;
        Assert.InRange(sunk, -0.5f, -0.3f);
        // The rider sinks with the lift: a lift at -0.4 puts the rider at 0.1.
        Assert.Equal(0.5f + sunk, rider.transform.position.y, 3);
        lift.SendMessage("OnTriggerExit2D", rider);
        Play.Frames(120);
        // Once the rider has left, 120 frames bring the lift back up to y 0.
        Assert.Equal(0f, lift.transform.position.y, 3);

        GameObject conveyor = Play.Piece("Conveyor", go => go.AddComponent<Conveyor>().SPRITE_LIST = Play.Sprites(3));
        Play.Frames(1);
        conveyor.SendMessage("OnTriggerEnter2D", rider);
        Play.Frames(30);
        // 30 frames on the conveyor carry the rider from x 0 to 0.5, and the belt then shows a
        // sprite from its list of three.
        Assert.Equal(0.5f, rider.transform.position.x, 3);
        Assert.NotNull(conveyor.GetComponent<SpriteRenderer>().sprite);

        GameObject circle = Play.Piece("LiftRotate", go => go.AddComponent<LiftRotate>().SPEED = 2f);
        GameObject swing = Play.Piece("OjbRotate", go => go.AddComponent<OjbRotate>().PENDULUM_Y = 1f);
        float lowest = 0f;
        for (int i = 0; i < 240; ++i)
        {
            Play.Frames(1);
            Vector3 pos = circle.transform.position;
            // The LiftRotate piece stays at distance 1 from the origin in all 240 frames while its
            // x falls below 0.9, so it moves round a circle of radius 1.
            Assert.Equal(1f, (float)Math.Sqrt(pos.x * pos.x + pos.y * pos.y), 3);
            lowest = Math.Min(lowest, swing.transform.position.y);
        }
        Assert.True(circle.transform.position.x < 0.9f);
        // The pendulum never goes below y 0, the height where it is made.
        Assert.Equal(0f, lowest);
    }

    [Fact]
    public void Job24_SwitchesAndTraps()
    {
        Play.Boot();
        Collider2D player = Play.Body("PLAYER");
        GameObject sw = Play.Piece("ActiveSwitch", go =>
        {
            ActiveSwitch s = go.AddComponent<ActiveSwitch>();
            s.TARGET = Play.Child(go, "Gate");
            s.OFF_TIMER = 0.5f;
        });
        // The gate is the switch's only child, and Single throws if the piece got any other child.
        GameObject gate = sw.transform.Cast<Transform>().Single().gameObject;
        Play.Frames(1);
        Assert.False(gate.activeSelf);
        Assert.Contains("pp_hand_dig", Play.Output(() => sw.SendMessage("OnTriggerEnter2D", player)));
        Assert.True(gate.activeSelf);
        sw.SendMessage("OnTriggerExit2D", player);
        // OFF_TIMER is 0.5 s, about 30 frames, since 61 frames make the second of Play.Climb. The
        // gate is therefore still open after 20 frames and shut after 40.
        Play.Frames(20);
        Assert.True(gate.activeSelf);
        Play.Frames(20);
        Assert.False(gate.activeSelf);

        GameObject blink = Play.Piece("ObjBlink", go => go.AddComponent<ObjBlink>().BLINK_GROUP = Play.Child(go, "Group"));
        GameObject group = blink.transform.Cast<Transform>().Single().gameObject;
        // The blink group is off within two frames and back on after 61 more.
        Play.Frames(2);
        Assert.False(group.activeSelf);
        Play.Frames(61);
        Assert.True(group.activeSelf);

        GameObject roll = Play.Piece("ObjRoll", go => go.AddComponent<ObjRoll>());
        Play.Frames(20);
        // The roll piece reads 270 on z after 20 frames and still reads 270 after 50, so it has
        // stopped there.
        Assert.Equal(270f, roll.transform.localRotation.eulerAngles.z, 3);
        Play.Frames(30);
        Assert.Equal(270f, roll.transform.localRotation.eulerAngles.z, 3);

        GameObject drill = Play.Piece("Drill", go => { go.AddComponent<BoxCollider2D>(); go.AddComponent<Drill>(); });
        Play.Frames(1);
        // The drill's box is off at frame 1, on by frame 11 and off again by frame 76.
        Assert.False(drill.GetComponent<Collider2D>().enabled);
        Play.Frames(10);
        Assert.True(drill.GetComponent<Collider2D>().enabled);
        Play.Frames(65);
        Assert.False(drill.GetComponent<Collider2D>().enabled);

        GameObject barrier = Play.Piece("Barrier", go => go.AddComponent<Barrier>());
        Play.Frames(1);
        Assert.Equal(0.25f, barrier.GetComponent<SpriteRenderer>().color.a);

        Play.Piece("Floor", go =>
        {
            GameObject exit = Play.Child(go, "Exit");
            exit.transform.localPosition = new Vector2(2f, 3f);
            GameObject warpPiece = Play.Child(go, "Warp");
            warpPiece.AddComponent<SpriteRenderer>();
            warpPiece.AddComponent<Warp>().TARGET = exit;
        });
        // Find reaches the child named Warp of the instantiated floor, since the prefab made by
        // MakeAsset is outside the scene.
        GameObject warp = GameObject.Find("Warp");
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 1f);
        Assert.Contains("pp_battle_monsterout", Play.Output(() => warp.SendMessage("OnTriggerEnter2D", player)));
        // The player lands at the exit's (2, 3) less 0.5 in y, which is (2, 2.5), and its speed of
        // (1, 1) is set to zero.
        Assert.Equal(new Vector2(2f, 2.5f), (Vector2)player.transform.position);
        Assert.Equal(Vector2.zero, player.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void Job25_HeroesAndTheDeathBall()
    {
        Play.Boot();
        Collider2D player = Play.Body("PLAYER");
        Collider2D block = Play.Body("BLOCK");

        GameObject knight = Hero<Knight>();
        Play.Frames(30);
        // The knight walks from x 0 to 1 in 30 frames. Its sensor then meets the block and the
        // player touches it.
        Assert.Equal(1f, knight.transform.position.x, 3);
        Sensor(knight).SendMessage("OnTriggerEnter2D", block);
        knight.SendMessage("OnTriggerEnter2D", player);
        Play.Frames(30);
        // After turning, the knight faces left with scale x -1 and walks back to 0, and the player
        // ends at x -1.
        Assert.Equal(-1f, knight.transform.localScale.x);
        Assert.Equal(0f, knight.transform.position.x, 2);
        Assert.Equal(-1f, player.transform.position.x, 2);

        GameObject fireBall = Engine.MakeAsset(() =>
        {
            var go = new GameObject("FireBall");
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<FireBall>().SPRITE_LIST = Play.Sprites(2);
            return go;
        });
        GameObject wizard = Hero<Wizard>(w => { w.PREFAB_FIRE_BALL = fireBall; w.FIRST_WAIT_TIME = 0.1f; w.WAIT_TIME = 1f; });
        // With a first wait of 0.1 s the wizard fires within these 40 frames, and by then its ball
        // has passed x 0.6.
        Assert.Contains("pp_fire_ball", Play.Output(() => Play.Frames(40)));
        GameObject ball = GameObject.Find("FireBall");
        Assert.True(ball.transform.position.x > 0.6f);
        ball.SendMessage("OnTriggerEnter2D", block);
        // Hitting a BLOCK makes the ball inactive, and the reference still reads it.
        Assert.False(ball.activeSelf);

        GameObject priest = Hero<Priest>(p => p.BARRIER = Play.Child(p.gameObject, "BARRIER"));
        Play.Frames(1);
        // The priest's barrier goes once a DAMAGE body stops touching the priest, after which Find
        // no longer finds BARRIER.
        priest.SendMessage("OnCollisionExit2D", new Collision2D(Play.Body("DAMAGE").gameObject));
        Assert.Null(GameObject.Find("BARRIER"));

        GameObject samurai = Hero<Samurai>();
        Play.Frames(1);
        Sensor(samurai).SendMessage("OnTriggerEnter2D", player);
        Play.Frames(1);
        // Once its sensor sees the player, the samurai jumps at 4 upward within one frame.
        Assert.Equal(4f, samurai.GetComponent<Rigidbody2D>().velocity.y, 3);

        GameObject swordsman = Hero<Swordsman>();
        Play.Frames(1);
        // The swordsman starts facing left, so its lunge at the player has the velocity (-6, 3).
        Assert.True(swordsman.GetComponent<Swordsman>().LEFT_FLG);
        Sensor(swordsman).SendMessage("OnTriggerEnter2D", player);
        Play.Frames(1);
        Assert.Equal(new Vector2(-6f, 3f), swordsman.GetComponent<Rigidbody2D>().velocity, new Tolerance());

        GameObject dragoon = Hero<Dragoon>(d => d.BLOCK_CHECKER = Play.Child(d.gameObject, "BlockChecker").AddComponent<BlockChecker>());
        Rigidbody2D body = dragoon.GetComponent<Rigidbody2D>();
        Play.Frames(1);
        body.velocity = new Vector2(0f, -1f);
        dragoon.transform.position = new Vector2(0f, -0.1f);
        // Falling at -1 just below y 0, the dragoon hops off with (1.2, 4) in the next frame.
        Play.Frames(1);
        Assert.Equal(new Vector2(1.2f, 4f), body.velocity, new Tolerance());
        Sensor(dragoon).SendMessage("OnTriggerEnter2D", player);
        body.velocity = new Vector2(0f, -1f);
        Play.Frames(1);
        // After sensing the player, the falling dragoon shows the second of its four sprites.
        Assert.Equal("sprite1", dragoon.GetComponent<SpriteRenderer>().sprite.name);

        var deathBall = new Collision2D(Play.Body("DEATH_BALL").gameObject);
        // Samurai and Swordsman have no death in their scripts.
        foreach (GameObject hero in new[] { knight, wizard, priest, dragoon })
        {
            Assert.Contains("pp_voice_small2", Play.Output(() => hero.SendMessage("OnCollisionEnter2D", deathBall)));
            Assert.True(hero.GetComponent<HeroBase>().IsDeath());
            Assert.False(hero.GetComponent<BoxCollider2D>().enabled);
        }
        // The knight's sprite after death is the last of the four that AddHero gave it.
        Assert.Equal("sprite3", knight.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Job26_LuciferThrowsDeathBallsAndWalksToHisGoalWhenAllAreDead()
    {
        Play.Boot();
        Play.Climb();
        GameObject ballPrefab = Engine.MakeAsset(() =>
        {
            var go = new GameObject("DeathBall");
            go.tag = "DEATH_BALL";
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<DeathBall>().SPRITE_LIST = Play.Sprites(2);
            return go;
        });
        GameObject floor = Play.Piece("Z_TEST", go =>
        {
            GameObject target = Play.Child(go, "Knight");
            AddHero<Knight>(target, null);
            Lucifer lucifer = AddHero<Lucifer>(Play.Child(go, "Lucifer"), null);
            lucifer.PREFAB_DEATH_BALL = ballPrefab;
            lucifer.TARGET_LIST = new HeroBase[] { target.GetComponent<Knight>() };
            lucifer.SPEED = 1f;
            lucifer.RANGE_X = 1f;
            lucifer.RANGE_Y = 0.5f;
            lucifer.FIRST_WAIT_TIME = 0.1f;
            lucifer.WAIT_TIME = 0.2f;
            lucifer.GOAL_POS = new Vector2(1.5f, -1f);
        });
        // The build adds only Knight and Lucifer, yet three DeathBall children exist right after
        // instantiation, so the heroes made them when the piece was made.
        DeathBall[] balls = floor.transform.Cast<Transform>().Select(t => t.GetComponent<DeathBall>()).Where(b => b != null).ToArray();
        Assert.Equal(3, balls.Length);

        string output = Play.Output(() => Play.Frames(200));
        // Split gives one more part than there are matches, so Length - 1 counts how often the
        // sound played: three times in 200 frames.
        Assert.Equal(3, output.Split("pp_ijou_dark").Length - 1);
        Assert.All(balls, b => Assert.True(b.gameObject.activeSelf));
        Assert.Null(GameObject.Find("ClearWindow"));

        GameObject knight = GameObject.Find("Knight");
        // A death ball kills the knight, the only target in TARGET_LIST. Within 200 frames Lucifer
        // then walks to GOAL_POS (1.5, -1) and the ClearWindow opens.
        knight.SendMessage("OnCollisionEnter2D", new Collision2D(balls[0].gameObject));
        Assert.Contains("se_maoudamashii_voice_human01", Play.Output(() => Play.Frames(200)));
        Assert.Equal(new Vector2(1.5f, -1f), (Vector2)GameObject.Find("Lucifer").transform.localPosition, new Tolerance());
        Assert.NotNull(GameObject.Find("ClearWindow"));
    }

    /// <summary>
    /// Compares vectors within 0.05 on each axis, for the velocities and positions that the heroes
    /// reach after a frame.
    /// </summary>
    private sealed class Tolerance : System.Collections.Generic.IEqualityComparer<Vector2>
    {
        public bool Equals(Vector2 a, Vector2 b)
        {
            return Math.Abs(a.x - b.x) < 0.05f && Math.Abs(a.y - b.y) < 0.05f;
        }

        public int GetHashCode(Vector2 v)
        {
            // All vectors share one hash, so only Equals decides. No hash of the values could keep
            // to a tolerance.
            return 0;
        }
    }

    // A hero as its prefab holds it: sprite, body, box, four sprites and a sensor child that relays
    // its triggers.
    private static GameObject Hero<T>(Action<T> set = null) where T : HeroBase
    {
        // The piece takes the type's name, such as Knight for Knight.
        return Play.Piece(typeof(T).Name, go => AddHero(go, set));
    }

    private static T AddHero<T>(GameObject go, Action<T> set) where T : HeroBase
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        T hero = go.AddComponent<T>();
        // SPRITE_LIST is set by reflection on T. Each T used here must have a public instance
        // field of that name, or GetField gives null and the call throws.
        typeof(T).GetField("SPRITE_LIST").SetValue(hero, Play.Sprites(4));
        // The relay child is named Sensor, the name that the Sensor helper looks for.
        Play.Child(go, "Sensor").AddComponent<ChildColliderTrigger>();
        // set runs after all components and the Sensor child exist, so it can add children or fill
        // fields that need them, as the BLOCK_CHECKER of Dragoon does.
        if (set != null)
        {
            set(hero);
        }
        return hero;
    }

    private static GameObject Sensor(GameObject hero)
    {
        // Looks among direct children only. First throws if no child is named Sensor.
        return hero.transform.Cast<Transform>().First(t => t.name == "Sensor").gameObject;
    }
}
