/*
 * Tests run the program's static methods against a redirected console: a helper feeds text to
 * Console input, captures what is printed and returns it. Checks cover the entry point, the seeded
 * number prompt, the runtime text, bubble sort, Merge and the parallel path. Tests set Program.x
 * to the array length before calling Merge or doParallelWork.
 */
using System;
using System.IO;
using System.Linq;
using RNG_Bubble_Sort;
using Xunit;

// One class: the tests share Console and the statics x and tempstring, and xunit runs
// the tests of a class one at a time.
public class ProgramTests
{
    static string WithConsole(string input, Action action)
    {
        // Output is gathered in memory so the caller can search the printed text after the action
        // ends.
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    [Fact]
    public void MainPrintsTheSortedNumbersAndBothRuntimes()
    {
        // The expected list assumes the program draws six numbers from a Random seeded with 0 over
        // 0..1999999999.
        var random = new Random(0);
        var expected = Enumerable.Range(0, 6).Select(_ => random.Next(0, 2000000000)).OrderBy(n => n);
        string sorted = string.Concat(expected.Select(n => n + " | "));

        string output = WithConsole("6\n", () =>
            typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));

        // Parts 1 and 3 hold the text after the first and third "Timer Started..." marker, where
        // each sorted list is expected.
        string[] runs = output.Split("Timer Started...");
        Assert.Contains(sorted, runs[1]);
        Assert.Contains(sorted, runs[3]);
        Assert.Contains("Sequential Runtime: ", output);
        Assert.Contains("Parallel Runtime: ", output);
    }

    [Fact]
    public void RNGPromptReturnsTheSameSeededNumbersForACount()
    {
        int[] first = null;
        string output = WithConsole("5\n", () => first = Program.RNGPrompt());
        int[] second = null;
        WithConsole("5\n", () => second = Program.RNGPrompt());

        Assert.Contains("How large would you like the array to be?", output);
        Assert.Equal(5, Program.x);
        Assert.Equal(5, first.Length);
        Assert.All(first, n => Assert.InRange(n, 0, 1999999999));
        // Equal arrays for the same count show the numbers come from a fixed seed.
        Assert.Equal(first, second);
    }

    [Fact]
    public void RNGPromptRethrowsOnInputThatIsNotANumber()
    {
        string output = WithConsole("abc\n", () =>
            Assert.Throws<FormatException>(() => Program.RNGPrompt()));

        Assert.Contains("ONLY ENTER INT64 NUMBERS!!!!!!", output);
    }

    [Fact]
    public void RuntimeCalcGivesHoursMinutesSecondsAndMilliseconds()
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        System.Threading.Thread.Sleep(30);
        watch.Stop();

        string text = null;
        WithConsole("", () => text = Program.RuntimeCalc(watch, new int[0]));

        string[] parts = text.Split(':');
        int[] fields = parts.Select(int.Parse).ToArray();
        // The four fields are read as hours, minutes, seconds and milliseconds, so 30.7 ms elapsed
        // must print as 0:0:0:30.
        Assert.Equal(new TimeSpan(0, fields[0], fields[1], fields[2], fields[3]),
            TimeSpan.FromMilliseconds(Math.Floor(watch.Elapsed.TotalMilliseconds)));
        // The millisecond field is padded to three digits, as in "030".
        Assert.Equal(3, parts[3].Length);
    }

    [Fact]
    public void BubbleSortSortsAnArrayWithDuplicates()
    {
        int[] array = { 4, 1, 3, 1, 4, 0 };
        Program.bubbleSort(array, array.Length);
        Assert.Equal(new[] { 0, 1, 1, 3, 4, 4 }, array);
    }

    [Fact]
    public void MergeJoinsTwoSortedHalves()
    {
        Program.x = 5;
        Assert.Equal(new[] { 1, 2, 2, 5, 7 }, Program.Merge(new[] { 2, 5 }, 2, new[] { 1, 2, 7 }, 3));

        Program.x = 1;
        // An empty first half must still yield the second half unchanged.
        Assert.Equal(new[] { 7 }, Program.Merge(new int[0], 0, new[] { 7 }, 1));
    }

    [Fact]
    public void DoParallelWorkLeavesTheArrayItWasGivenSorted()
    {
        int[] array = { 9, 3, 7, 1, 8, 2, 5 };
        int[] expected = (int[])array.Clone();
        Program.bubbleSort(expected, expected.Length);

        Program.x = array.Length;
        Program.doParallelWork(array);
        Assert.Equal(expected, array);
    }
}
