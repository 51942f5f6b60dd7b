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
        return Engine.objects.Find(o => o.name == name && o.GetComponent<T>() != null).GetComponent<T>();
    }

    static int Count(string pattern, string text)
    {
        return Regex.Matches(text, pattern).Count;
    }

    [Fact]
    public void SplashEndsAfterTheTwoHundredthFrame()
    {
        Assert.DoesNotContain("scene Intro", Play("wait 199"));
        Assert.Contains("scene Intro", Play("wait 1"));
    }

    [Fact]
    public void IntroLoadsStorageOnlyOnTheLevelLoader()
    {
        Play("load Intro");
        new GameObject("Rock").AddComponent<BoxCollider2D>();
        Assert.DoesNotContain("scene", Play("bump Player Rock", "wait 5"));
        Assert.EndsWith("scene Storage\n", Play("bump Player LevelLoader"));
    }

    [Fact]
    public void StorageDialogueAdvancesOnZOrReturnThenLoadsMainLevel()
    {
        string said = Play("load Storage", "wait 30", "press a", "wait 5");
        Text text = Get<Text>("Dialogue");
        Assert.StartsWith(text.text, "Eugene: Who are you?");
        Assert.InRange(text.text.Length, 11, 14); // a letter each 0.05 s
        Assert.Equal((text.text.Length + 4) / 5, Count("sound eugene[1-6]", said));
        Assert.Equal(0, Count("sound eugene[^1-6]", said));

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
}
