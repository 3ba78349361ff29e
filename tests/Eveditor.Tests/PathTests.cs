/*
 * Tests the PATH editor and the line mover. A PathManagerViewModel loads a scope's PATH into the
 * editor one folder per line. Saving joins the lines back into one stored value. Refreshing
 * reloads what is stored and drops unsaved text.
 */
using System;
using System.IO;
using System.Linq;
using Eveditor.Model;
using Eveditor.Services;
using Eveditor.ViewModel;
using Xunit;

namespace Eveditor.Tests
{
    public class PathTests : RegistryTest
    {
        static readonly string NewLine = Environment.NewLine;

        PathEditorViewModel editor;

        PathManagerViewModel OpenManager(EnvironmentScope scope)
        {
            // The editor factory also stores the editor it makes, so the tests can reach the one
            // the manager created.
            return new PathManagerViewModel(scope, Repositories, isReadOnly => editor = new PathEditorViewModel(isReadOnly));
        }

        [Fact]
        public void EditsThePathOneFolderPerLineAndSavesOneLine()
        {
            // The trailing separator is trimmed so the expanded %...DIR% entry matches the folder
            // string exactly.
            var folder = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
            Environment.SetEnvironmentVariable(Prefix + "DIR", folder);
            // The stored value has a leading space and empty entries. The assertions below expect
            // these to be trimmed and dropped.
            Repositories[EnvironmentScope.User].Set(new Variable(EnvironmentScope.User, "PATH", "%" + Prefix + "DIR%; /no/such/folder;;"));

            var manager = OpenManager(EnvironmentScope.User);

            // Each entry except the last ends with ';' and a newline. The blank entries are gone.
            Assert.Equal("%" + Prefix + "DIR%;" + NewLine + "/no/such/folder", editor.Content);
            Assert.Equal(new[] { folder + " True", "/no/such/folder False" },
                         editor.ExpandedContent.Select(p => p.Value + " " + p.IsValid));
            Assert.False(editor.HasDefaultValue);

            editor.Content += NewLine + "/usr";
            manager.SaveChanges();
            // Saving joins the lines into one value with no newlines and no trailing ';'.
            Assert.Equal("%" + Prefix + "DIR%;/no/such/folder;/usr", Stored(EnvironmentScope.User, "PATH").Value);

            editor.Content = "/tmp";
            // Refresh throws away the unsaved "/tmp" and shows the stored value again, including
            // the "/usr" saved above.
            editor.ExecuteRefresh();
            Assert.Equal("%" + Prefix + "DIR%;" + NewLine + "/no/such/folder;" + NewLine + "/usr", editor.Content);
        }

        [Fact]
        public void OnlyTheSystemPathHasADefault()
        {
            OpenManager(EnvironmentScope.System);

            Assert.True(editor.HasDefaultValue);
        }

        [Fact]
        public void MovesALineUpAndDown()
        {
            var manager = new FragmentManager();
            const string text = "a;\r\nb;\r\nc;";

            // Index 4 is the start of the "b;" line. Moving it forward swaps it with "c;", and the
            // returned fragment covers "b;" at its new place.
            var down = manager.MoveForward(new StreamFragment(text, new Fragment(4, 4)));
            Assert.Equal("a;\r\nc;\r\nb;", down.Stream);
            Assert.Equal("b;", down.Stream.Substring(down.Fragment.Start, down.Fragment.Length));

            var up = manager.MoveBackward(down);
            Assert.Equal(text, up.Stream);
            // Moving back restores the text, and the fragment now spans "b;" together with its
            // line break.
            Assert.Equal("b;\r\n", up.Stream.Substring(up.Fragment.Start, up.Fragment.Length));
        }

        [Fact]
        public void FirstAndLastLinesMoveOneWayOnly()
        {
            var manager = new FragmentManager();
            const string text = "a;\r\nb;";

            // In "a;\r\nb;", index 1 is on the first line and index 5 on the last. Empty text
            // allows neither move, and neither does the empty line after a lone line break.
            Assert.False(manager.CanMoveBackward(new StreamFragment(text, new Fragment(1, 1))));
            Assert.True(manager.CanMoveForward(new StreamFragment(text, new Fragment(1, 1))));
            Assert.True(manager.CanMoveBackward(new StreamFragment(text, new Fragment(5, 5))));
            Assert.False(manager.CanMoveForward(new StreamFragment(text, new Fragment(5, 5))));
            Assert.False(manager.CanMoveForward(new StreamFragment("", new Fragment(0, 0))));
            Assert.False(manager.CanMoveBackward(new StreamFragment("\r\n", new Fragment(2, 2))));
        }
    }
}
