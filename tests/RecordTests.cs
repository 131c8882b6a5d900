/*
 * Checks that record types write their columns in a fixed order and read them back, and that the
 * game assembly's AggregateException flattens nested aggregates. WriteOut serialises a record,
 * asserts the exact column order, and hands the fields to readFields on a fresh instance. The
 * extern alias lets the tests name the game's own AggregateException rather than the framework's.
 */
extern alias game;
using System;
using System.Linq;
using cn.bmob.io;
using Xunit;
using GameAggregateException = game::System.AggregateException;

public class RecordTests
{
    /// <summary>
    /// Passing true to write and comparing against the keys in order means a column that is added,
    /// dropped or reordered fails the test.
    /// </summary>
    static BmobInput WriteOut(BmobTable record, params string[] columns)
    {
        var output = new BmobOutput();
        record.write(output, true);
        Assert.Equal(columns, output.fields.Keys);
        return new BmobInput(output.fields);
    }

    [Fact]
    public void LetterColumnsGoOutAndComeBackUnderTheirNamesInTheGivenTable()
    {
        var letter = new LetterDB("Mail") { tip = "t", content = "c", isread = new BmobBoolean(true), receiver = "r", sender = "s", sendtime = "9", coin = 5 };
        var back = new LetterDB();
        // isread and coin go out as wrapped values, so they are compared back through Get().
        back.readFields(WriteOut(letter, "tip", "content", "isread", "receiver", "sender", "sendtime", "coin"));
        Assert.Equal(("t", "c", true, "r", "s", "9", 5),
            (back.tip, back.content, back.isread.Get(), back.receiver, back.sender, back.sendtime, back.coin.Get()));
        // A table name given to the constructor is kept, while the parameterless constructor takes
        // the class name; Scores and GameObject show the same split in the next test.
        Assert.Equal("Mail", letter.table);
        Assert.Equal("LetterDB", back.table);
    }

    [Fact]
    public void GameRecordColumnsGoOutAndComeBackInTheGivenTable()
    {
        var score = new cn.bmob.example.GameObject("Scores") { score = 12, playerName = "kid", cheatMode = new BmobBoolean(false) };
        var back = new cn.bmob.example.GameObject();
        back.readFields(WriteOut(score, "score", "cheatMode", "playerName"));
        Assert.Equal((12, "kid", false), (back.score.Get(), back.playerName, back.cheatMode.Get()));
        Assert.Equal("Scores", score.table);
        Assert.Equal("GameObject", back.table);
    }

    [Fact]
    public void GameUserColumnsGoOutAndComeBack()
    {
        var user = new GameUser { username = "u", password = "p", email = "e", coin = 3, level = 2, daynum = 1, enterday = "d" };
        var back = new GameUser();
        back.readFields(WriteOut(user, "username", "password", "email", "coin", "level", "daynum", "enterday"));
        Assert.Equal(("u", "e", 3, 2, 1, "d"), (back.username, back.email, back.coin.Get(), back.level.Get(), back.daynum.Get(), back.enterday));
    }

    [Fact]
    public void NestedAggregatesFlattenToTheirInnerExceptionsAndAllShowInTheText()
    {
        var nested = new GameAggregateException(new Exception[]
        {
            new InvalidOperationException("first"),
            new GameAggregateException(new Exception[] { new ArgumentException("second"), new GameAggregateException(new[] { new TimeoutException("third") }) }),
        });
        // Flatten walks the nesting depth first, so the order comes out as first, second, third,
        // with no aggregate left among the inner exceptions.
        var flat = nested.Flatten();
        Assert.Equal(new[] { "first", "second", "third" }, flat.InnerExceptions.Select(e => e.Message));
        var text = flat.ToString();
        Assert.Contains("InvalidOperationException: first", text);
        Assert.Contains("ArgumentException: second", text);
        Assert.Contains("TimeoutException: third", text);
    }
}
