/*
 * These tests point EqMacroManager's static Path at a new temporary folder for each test instance
 * and restore the old value on dispose, so every manager built in a test reads and writes the same
 * list file there. The first test saves two macros, loads them into a second manager, deletes one
 * and checks that a third manager's InitMacroList sees what remains. The second fills a manager to
 * 499 and checks that a load which would pass 500 takes nothing. The third holds the file open
 * unshared and expects the save to throw.
 */
using System;
using System.IO;
using EqMacro;
using Xunit;

namespace EqMacro.Tests
{
    /// <summary>
    /// The macro list file of the equation editor: what the add, load, save and delete macro
    /// commands do with it.
    /// </summary>
    public class EqMacroManagerTests : IDisposable
    {
        readonly string dir;
        readonly string savedPath;

        public EqMacroManagerTests()
        {
            // Path is static and shared by every manager, so its old value is kept here for
            // Dispose to put back.
            savedPath = EqMacroManager.Path;
            // A new GUID per test instance keeps tests from sharing a folder; the folder itself is
            // not created here.
            dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "eqmacro-" + Guid.NewGuid().ToString("N"));
            // The separator is appended because the tests build file paths as Path + FileName with
            // nothing between them.
            EqMacroManager.Path = dir + System.IO.Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            EqMacroManager.Path = savedPath;
            // The recursive delete also removes the list file that the saves wrote.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        static EquationMacro Macro(string name, string script)
        {
            return new EquationMacro { Name = name, Script = script };
        }

        [Fact]
        public void AddedMacrosSurviveSaveLoadAndDelete()
        {
            EqMacroManager editor = new EqMacroManager();
            Assert.True(editor.AddItem(Macro("half", "{1} over {2}")));
            Assert.True(editor.AddItem(Macro("root", "sqrt {x}")));
            editor.SaveMacroList();

            EqMacroManager next = new EqMacroManager();
            // This is cleared first, so the check after the load shows that LoadMacroList itself
            // set IsDirty.
            next.IsDirty = false;
            Assert.Equal(LoadResult.Success, next.LoadMacroList(EqMacroManager.Path + EqMacroManager.FileName));
            Assert.True(next.IsDirty);
            Assert.Equal(2, next.GetCount());
            // Items keep the order they were added in, so "half" is at index 0 and "root" is at
            // index 1.
            Assert.Equal("half", next.GetNameAt(0));
            Assert.Equal("sqrt {x}", next.GetScriptAt(1));

            // Removing index 0 leaves "root" at index 0 for the reopened manager.
            next.RemoveItem(0);
            next.SaveMacroList();

            EqMacroManager reopened = new EqMacroManager();
            // InitMacroList takes no path, yet it finds the list that was saved just above under
            // Path.
            reopened.InitMacroList();
            Assert.Equal(1, reopened.GetCount());
            Assert.Equal("root", reopened.GetNameAt(0));
            Assert.Equal("sqrt {x}", reopened.GetScriptAt(0));
        }

        [Fact]
        public void LoadPastFiveHundredTakesNothing()
        {
            EqMacroManager file = new EqMacroManager();
            file.AddItem(Macro("a", "alpha"));
            file.AddItem(Macro("b", "beta"));
            file.SaveMacroList();

            EqMacroManager full = new EqMacroManager();
            // With 499 items the two saved macros would make 501, one past the cap of 500.
            for (int i = 0; i < 499; i++)
                full.AddItem(Macro("m" + i, "x"));

            // The whole load is refused rather than cut short: the count stays 499 and index 499
            // holds nothing.
            Assert.Equal(LoadResult.OverCount, full.LoadMacroList(EqMacroManager.Path + EqMacroManager.FileName));
            Assert.Equal(499, full.GetCount());
            Assert.Null(full.GetItemAt(499));

            // The 500th add succeeds and the 501st is refused.
            Assert.True(full.AddItem(Macro("last", "y")));
            Assert.False(full.AddItem(Macro("over", "z")));
            Assert.Equal(500, full.GetCount());
        }

        [Fact]
        public void SaveToALockedFileReportsTheFailure()
        {
            EqMacroManager editor = new EqMacroManager();
            editor.AddItem(Macro("half", "{1} over {2}"));
            Directory.CreateDirectory(dir);
            // FileShare.None blocks the save from opening the same path; the lock lasts only while
            // the using block runs.
            using (new FileStream(EqMacroManager.Path + EqMacroManager.FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                Assert.ThrowsAny<IOException>(() => editor.SaveMacroList());
        }
    }
}
