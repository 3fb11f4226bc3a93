/*
 * Checks the player-side scripts: the punch flash singleton, the sprite animator wrapper, the
 * PlayerColors asset and two bot inputs driving BasePlayerController. Bot makes a tagged player
 * with a collider, speed 10 and a 0.5-second parry time, then adds the input type under test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void PunchFlashEmitsColouredParticlesAndClearsThemOnAHit()
    {
        var go = Make("Punch flash");
        var particles = go.AddComponent<ParticleSystem>();
        go.AddComponent<ClosePunchFlash>();
        var duplicate = Make("Duplicate").AddComponent<ClosePunchFlash>();
        Make("Hits").AddComponent<MoveOnHit>();
        Run(0.05f);
        // A second ClosePunchFlash removes itself, leaving Instance on the first.
        Assert.Null(duplicate.GetComponent<ClosePunchFlash>());

        ClosePunchFlash.Instance.Flash(Color.red);
        ClosePunchFlash.Instance.Flash(Color.blue, 5);
        Run(0.05f);
        // Flash without a count emits 30 particles, each in the given colour.
        Assert.Equal(Enumerable.Repeat(Color.red, 30).Concat(Enumerable.Repeat(Color.blue, 5)), particles.particles);

        MoveOnHit.Instance.Hit();
        Run(1f / 60);
        Assert.Equal(0, particles.particleCount);
    }

    class ProbeAnimator : PlayerAnimator
    {
        public bool Playing(string name) { return IsPlaying(name); }
        public void Flash() { flash(); }
        public void ResetColor() { resetColor(); }
    }

    [Fact]
    public void PlayerAnimatorColoursFacesAndPlaysPrefixedClips()
    {
        var avatar = Make("Avatar");
        var sprite = avatar.AddComponent<tk2dSprite>();
        avatar.AddComponent<tk2dSpriteAnimator>().Library.clips = new[] { new tk2dSpriteAnimationClip { name = "blue_run" } };
        var animator = Make("Player").AddComponent<ProbeAnimator>();
        animator.avatar = avatar.transform;
        animator.animationPrefix = "blue_";
        animator.SetColor(Color.cyan);
        Assert.Equal(Color.cyan, sprite.color);

        animator.Face(new Vector3(-2, 0, 0));
        // Facing a negative x mirrors the avatar by its x scale, not by rotating it.
        Assert.Equal(new Vector3(-1, 1, 1), avatar.transform.localScale);
        Assert.Equal(Vector3.right, avatar.transform.right);

        animator.QuickPlay("run");
        // QuickPlay adds animationPrefix, so "run" plays the library's blue_run clip.
        Assert.True(animator.Playing("run"));
        animator.Flash();
        Assert.Equal(Color.clear, sprite.color);
        animator.ResetColor();
        // flash clears the sprite colour and resetColor restores the one last set.
        Assert.Equal(Color.cyan, sprite.color);
    }

    [Fact]
    public void PlayerColorsIsAnAssetMadeFromTheScriptableObjectsMenu()
    {
        var menu = (CreateAssetMenuAttribute)typeof(PlayerColors).GetCustomAttributes(typeof(CreateAssetMenuAttribute), false).Single();
        Assert.Equal("ScriptableObjects/PlayerColors", menu.menuName);
        Assert.IsAssignableFrom<ScriptableObject>(new PlayerColors());
    }

    BasePlayerController Bot<T>(float x, float y) where T : BasePlayerInput, new()
    {
        var go = Make("Bot", x, y, "Player");
        go.AddComponent<Collider2D>();
        var controller = go.AddComponent<BasePlayerController>();
        controller.speed = 10;
        controller.parryTime = 0.5f;
        go.AddComponent<T>();
        return controller;
    }

    [Fact]
    public void ChasingBotReachesItsTarget()
    {
        var bot = Bot<MoveTowardsPlayerInput>(0, 0);
        bot.GetComponent<MoveTowardsPlayerInput>().target = Make("Target", 20, 0).transform;
        Run(2.5f);
        // 20 units at speed 10 take about two seconds, so 2.5 leaves room to settle.
        Assert.InRange(bot.transform.position.x, 19.8, 20.2);
    }

    [Fact]
    public void ParryBotWalksToTheClosestTapsParriesAndHeadsForTheNext()
    {
        var bot = Bot<ParryOnlyInput>(0, 0);
        var input = bot.GetComponent<ParryOnlyInput>();
        input.closeThreshold = 2;
        Make("Closest", 10, 0).AddComponent<Collider2D>();
        Make("Next", 0, -30).AddComponent<Collider2D>();
        Make("Out of range", 60, 0).AddComponent<Collider2D>();
        Run(0.05f);
        // The collider at 10 is the closest, so the first move is along +x.
        Assert.Equal(Vector3.right, input.moveDir);

        for (int i = 0; i < 120 && bot.state != BasePlayerController.PlayerState.Parrying; i++)
        {
            Host.Frame(1f / 60);
        }
        Assert.Equal(PlayerInput.ButtonState.Tapped, input.buttonState);
        // The loop stops on the first parrying frame, with the button tapped and the bot up to two
        // units short of the target.
        Assert.InRange(bot.transform.position.x, 8, 10);

        Run(0.15f);
        Assert.Equal((new Vector3(0, -30, 0) - bot.transform.position).normalized, input.moveDir);
        Assert.Equal(PlayerInput.ButtonState.Null, input.buttonState);
        Host.DrawGizmos();
        // The only gizmo is a line four units along moveDir, toward the next collider at 0, -30.
        Assert.Equal(bot.transform.position + input.moveDir * 4, Gizmos.drawn.Single().to);

        Run(0.5f);
        // Once parryTime 0.5 has passed the controller is idle again.
        Assert.Equal(BasePlayerController.PlayerState.Idle, bot.state);
    }

    [Fact]
    public void ParryBotThinksOnlyEveryThinkFrequencyAndIdlesAlone()
    {
        var bot = Bot<ParryOnlyInput>(0, 0);
        // Speed 0 keeps the bot in place, so only its choice of direction changes.
        bot.speed = 0;
        var input = bot.GetComponent<ParryOnlyInput>();
        var target = Make("Target", 30, 0);
        target.AddComponent<Collider2D>();
        Run(0.05f);
        target.transform.position = new Vector3(0, 40, 0);
        Run(0.05f);
        // Six frames in, moveDir still points at the target's old spot, and by twelve it points up
        // at the moved one, so the bot rethinks between those frames rather than every frame.
        Assert.Equal(Vector3.right, input.moveDir);
        Run(0.1f);
        Assert.Equal(Vector3.up, input.moveDir);

        input.buttonState = PlayerInput.ButtonState.Tapped;
        target.SetActive(false);
        Run(0.15f);
        // With no collider left to target, it resets a tapped button to Null.
        Assert.Equal(PlayerInput.ButtonState.Null, input.buttonState);
    }
}
