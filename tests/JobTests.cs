using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the example at scene 0 and feeds it the commands of ../shared/jobs.md.
// The engine's state is static, as Unity's, so the tests stay in this one class and run one at a time.
public class JobTests
{
    StringWriter output = new StringWriter();

    public JobTests()
    {
        Engine.axes.Clear();
        Console.SetOut(output);
        Console.SetIn(new StringReader(""));
        Program.Main();
    }

    // what the commands print
    string Play(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
            Program.Run(line);
        return output.ToString();
    }

    static GameObject Named(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    // the component of the object of that name that has one
    static T Get<T>(string name)
    {
        // Picks the first object of the name that has the component, which tells a bar from the
        // boon of the same name; if none has it, Find gives null and this throws.
        return Engine.objects.Find(o => o.name == name && o.GetComponent<T>() != null).GetComponent<T>();
    }

    static int Count(string pattern, string text)
    {
        return Regex.Matches(text, pattern).Count;
    }

    [Fact]
    public void SplashEndsAfterTheTwoHundredthFrame()
    {
        // Intro is loaded in frame 200 and not before, 4 s after the start.
        Assert.DoesNotContain("scene Intro", Play("wait 199"));
        Assert.Contains("scene Intro", Play("wait 1"));
    }

    [Fact]
    public void IntroLoadsStorageOnlyOnTheLevelLoader()
    {
        Play("load Intro");
        // Rock has a collider but the default Untagged tag, so bumping it must change no scene.
        new GameObject("Rock").AddComponent<BoxCollider2D>();
        Assert.DoesNotContain("scene", Play("bump Player Rock", "wait 5"));
        Assert.EndsWith("scene Storage\n", Play("bump Player LevelLoader"));
    }

    [Fact]
    public void StorageDialogueAdvancesOnZOrReturnThenLoadsMainLevel()
    {
        string said = Play("load Storage", "wait 30", "press a", "wait 5");
        Text text = Get<Text>("Dialogue");
        // StartsWith takes the expected start first: the text typed so far must be the start of
        // the full line.
        Assert.StartsWith(text.text, "Eugene: Who are you?");
        Assert.InRange(text.text.Length, 11, 14); // a letter each 0.05 s
        // A clip for every five letters, rounded up: (12 + 4) / 5 gives 3 sounds for 12 letters,
        // drawn from eugene1 to eugene6 only.
        Assert.Equal((text.text.Length + 4) / 5, Count("sound eugene[1-6]", said));
        Assert.Equal(0, Count("sound eugene[^1-6]", said));

        // After the key a, z moves on to the Boy's line, which after 2 s is shown whole with no
        // sound.
        Assert.DoesNotContain("sound", Play("press z", "wait 100"));
        Assert.Equal("Boy: Uhm.... my name is Daniel.", text.text);
        Assert.Contains("sound eugene", Play("press return", "wait 10"));
        Assert.StartsWith(text.text, "Eugene: Nice to meet you, Daniel.");
        for (int line = 3; line <= 10; line++)
            Play("press z");
        Assert.StartsWith(text.text, "Daniel: ...I'm sorry");
        Assert.DoesNotContain("scene", Play("wait 10"));
        Assert.Contains("scene MainLevel", Play("press z", "wait 1"));
    }

    [Fact]
    public void BossSpeaksWithAClipEveryThreeLetters()
    {
        string said = Play("load MainLevel", "wait 30");
        string text = Get<Text>("Boss").text;
        Assert.StartsWith(text, "Necromancer: So the wizard sent a boy.");
        Assert.InRange(text.Length, 10, 13);
        // A clip for every three letters, rounded up: 12 letters give (12 + 2) / 3 = 4 sounds,
        // from boss1 to boss7 only.
        Assert.Equal((text.Length + 2) / 3, Count("sound boss[1-7]", said));
        Assert.Equal(0, Count("sound boss[^1-7]", said));
    }

    [Fact]
    public void WalkingIsPushedCappedAndFlipsTheFacing()
    {
        Play("load MainLevel", "axis Horizontal 0.1", "axis Vertical -1", "wait 1");
        PlayerController player = Get<PlayerController>("Player");
        Rigidbody2D body = Get<Rigidbody2D>("Player");
        Animator animator = Get<Animator>("Player");
        Assert.Equal(0.1f * player.speed * 0.02f, body.velocity.x, 4);
        Assert.Equal(0.1f, animator.parameters["Speed"]);
        Assert.Equal(true, animator.parameters["IsCrouching"]);
        Assert.True(player.facingRight);

        Play("axis Horizontal -1", "axis Vertical 1", "wait 10");
        Assert.Equal(-player.maxSpeed, body.velocity.x);
        Assert.False(player.facingRight);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.Equal(1f, animator.parameters["Speed"]);
        Assert.Equal(false, animator.parameters["IsCrouching"]);
        Assert.Equal(true, animator.parameters["IsLookingUp"]);
    }

    [Fact]
    public void JumpsOnlyFromTheGround()
    {
        Play("load MainLevel", "wait 1");
        Assert.Contains("sound daniel0", Play("press x", "wait 1"));
        // From the ground, one frame's push of jumpSpeed gives jumpSpeed times 0.02.
        Assert.Equal(Get<PlayerController>("Player").jumpSpeed * 0.02f, Get<Rigidbody2D>("Player").velocity.y, 3);

        // A fresh load puts the Player back at y 0; moved to y 2, its ground check sits at 1.4,
        // clear of the ground's top at -0.5.
        Play("load MainLevel", "wait 1", "move Player 0 2");
        Assert.DoesNotContain("sound daniel0", Play("press space", "wait 1"));
        Assert.Equal(0, Get<Rigidbody2D>("Player").velocity.y);
    }

    [Fact]
    public void BoonsHealAndComeBackAfterTheRespawnTime()
    {
        Play("load MainLevel", "wait 1", "touch Player Mana");
        PlayerController player = Get<PlayerController>("Player");
        GameObject mana = Get<RegenScript>("Mana").gameObject;
        Assert.Equal(70, player.manaAmount);
        Assert.Contains("sound daniel2", Play("touch Player Life", "wait 10"));
        Assert.Equal(100, player.lifeAmount);
        Play("touch Player Weapon");
        Assert.Null(Named("Weapon"));

        // Mana was touched in frame 2: 2992 frames (59.84 s) later it is still gone, and 20 frames
        // later (60.24 s) it is back.
        Assert.Contains("Mana is not there", Play("wait 2980", "touch Player Mana"));
        Play("wait 20");
        Assert.True(mana.activeSelf);
    }

    [Fact]
    public void AmountsStayWithin0And100()
    {
        Play("load MainLevel", "wait 1");
        PlayerController player = Get<PlayerController>("Player");
        player.manaAmount = -5;
        player.lifeAmount = 120;
        Play("wait 10");
        Assert.Equal(0, player.manaAmount);
        Assert.Equal(100, player.lifeAmount);
        player.manaAmount = 105;
        Play("wait 10");
        Assert.Equal(100, player.manaAmount);
    }

    [Fact]
    public void EnemyTouchTakesFiveAndABumpTen()
    {
        Play("load MainLevel", "wait 1");
        PlayerController player = Get<PlayerController>("Player");
        Assert.Contains("sound daniel1", Play("touch Player Enemy"));
        Assert.Equal(95, player.lifeAmount);
        Assert.Contains("sound daniel1", Play("bump Player Enemy"));
        Assert.Equal(85, player.lifeAmount);
    }

    [Fact]
    public void BarsStepAHundredthEachTenthOfASecond()
    {
        Play("load MainLevel", "wait 1");
        Image life = Get<Image>("Life"), mana = Get<Image>("Mana");
        life.fillAmount = 0.5f;
        Play("wait 60");
        // 60 frames are 1.2 s, twelve steps of 0.01: life's bar goes from 0.5 to about 0.62 and
        // mana's from 1 to about 0.88, with some room either way.
        Assert.InRange(life.fillAmount, 0.595f, 0.625f); // up toward 100 life
        Assert.InRange(mana.fillAmount, 0.875f, 0.905f); // down toward 50 mana
    }

    [Theory]
    [InlineData(100, "touch Player Pit")]
    [InlineData(100, "touch Player Spikes")]
    [InlineData(5, "touch Player Enemy")]
    public void DeathReloadsTheLevelWithAFreshPlayer(int life, string contact)
    {
        // Moving to x 3 lets the last check tell a fresh Player, made at x 0, from the old one; in
        // the Enemy case a touch of 5 takes life 5 to 0.
        Play("load MainLevel", "wait 1", "move Player 3 0");
        Get<PlayerController>("Player").lifeAmount = life;
        // The reload happens within the contact's own frame, so the command's output ends with it.
        Assert.EndsWith("scene MainLevel\n", Play(contact));
        Assert.Equal(100, Get<PlayerController>("Player").lifeAmount);
        Assert.Equal(0, Named("Player").transform.position.x);
    }

    [Fact]
    public void BigCollectibleLightsItsImage()
    {
        Play("load MainLevel", "wait 1");
        Assert.Contains("sound daniel3", Play("touch Player Collectible"));
        Assert.Equal(Color.white, Get<Image>("GotIt").color);
        Assert.False(Named("Collectible").activeSelf);
    }

    [Fact]
    public void OnlyTheNutShowsTheTrunksNote()
    {
        Play("load MainLevel", "wait 1", "touch Player Trunk");
        Assert.False(Named("Note").activeSelf);
        Play("touch Nut Trunk");
        Assert.True(Named("Note").activeSelf);
    }

    [Fact]
    public void ThornPutsTheBirchBack()
    {
        Play("load MainLevel", "wait 1", "move Birch 5 5");
        Rigidbody2D birch = Get<Rigidbody2D>("Birch");
        birch.velocity = new Vector2(1, 1);
        Play("touch Thorn Birch");
        Assert.Equal(new Vector3(13, 0, 0), birch.transform.position);
        Assert.Equal(Vector2.zero, birch.velocity);
    }

    [Fact]
    public void LevelMusicLoopsAfterTheIntro()
    {
        // The intro clip is 3 s: at 145 frames (2.9 s) the loop has not started, and by 155 (3.1
        // s) it has.
        string played = Play("load MainLevel", "wait 145");
        Assert.Contains("play intro", played);
        Assert.DoesNotContain("play loop", played);
        Assert.Contains("play loop", Play("wait 10"));
        Assert.True(Get<AudioSource>("Music").loop);
    }
}
