using System;
using System.Collections.Generic;
using System.Linq;
using Eveditor.Exceptions;
using Eveditor.Model;
using Eveditor.Services;
using Eveditor.ViewModel;
using Microsoft.Win32;
using Xunit;

namespace Eveditor.Tests
{
    public class VariablesTests : RegistryTest
    {
        readonly ListDouble list = new ListDouble();
        VariableEditorViewModel editor;

        void OpenManager(EnvironmentScope scope)
        {
            new VariablesManagerViewModel(scope, Repositories, new ComputedVariableProvider(Repositories),
                                          isReadOnly => list, isReadOnly => editor = new VariableEditorViewModel(isReadOnly));
        }

        [Fact]
        public void ListsStoredAndComputedVariablesOfTheScope()
        {
            // STORED is in the user key with an unexpanded value. A different copy in the process
            // must not replace it in the list.
            Repositories[EnvironmentScope.User].Set(new Variable(EnvironmentScope.User, Prefix + "STORED", @"%TEMP%\x"));
            Environment.SetEnvironmentVariable(Prefix + "STORED", "process copy");
            // PROFILE looks like a path under the user's profile. PLAIN is only in the process,
            // with no profile path.
            Environment.SetEnvironmentVariable(Prefix + "PROFILE", @"C:\Users\" + Environment.UserName + @"\x");
            Environment.SetEnvironmentVariable(Prefix + "PLAIN", "plain");

            OpenManager(EnvironmentScope.User);

            var stored = list.Items.Single(i => i.Name == Prefix + "STORED");
            // The list shows the raw stored text, not its expansion.
            Assert.Equal(@"%TEMP%\x", stored.Value);
            Assert.Equal(VariableAttributes.Expandable, stored.Attributes);
            Assert.Equal(VariableAttributes.Computed, list.Items.Single(i => i.Name == Prefix + "PROFILE").Attributes);
            Assert.DoesNotContain(list.Items, i => i.Name == Prefix + "PLAIN");
            // The list is expected in name order.
            Assert.Equal(list.Items.Select(i => i.Name).OrderBy(n => n), list.Items.Select(i => i.Name));

            // In the System scope PLAIN counts as computed. PROFILE does not, because of its
            // profile path, and STORED does not, because the user key holds it.
            var system = new ComputedVariableProvider(Repositories).Get(EnvironmentScope.System).Select(v => v.Name).ToList();
            Assert.Contains(Prefix + "PLAIN", system);
            Assert.DoesNotContain(Prefix + "PROFILE", system);
            Assert.DoesNotContain(Prefix + "STORED", system);
        }

        [Fact]
        public void AddsEditsAndRemovesAVariableThroughTheEditor()
        {
            OpenManager(EnvironmentScope.User);

            // Create raises CreateItem, and the manager answers with an editor for a new variable
            // whose name can still be set.
            list.Create();
            Assert.True(editor.CanChangeName);
            editor.Name = Prefix + "NEW";
            editor.Value = "%TEMP%";
            editor.ExecuteSaveChanges();
            var stored = Stored(EnvironmentScope.User, Prefix + "NEW");
            Assert.Equal("%TEMP%", stored.Value);
            // A value saved from the editor is written as an expandable registry string.
            Assert.Equal(RegistryValueKind.ExpandString, stored.Kind);

            list.Select(Prefix + "NEW");
            // Once an existing variable is selected, its name is locked and only the value can
            // change.
            Assert.False(editor.CanChangeName);
            editor.Value = "edited";
            Assert.True(editor.CanSaveChanges);
            editor.ExecuteSaveChanges();
            Assert.Equal("edited", Stored(EnvironmentScope.User, Prefix + "NEW").Value);

            list.Select(Prefix + "NEW");
            // RemoveSelected deletes the variable from the registry and from the list.
            list.RemoveSelected();
            Assert.Null(Stored(EnvironmentScope.User, Prefix + "NEW"));
            Assert.Empty(list.Items.Where(i => i.Name == Prefix + "NEW"));
        }

        [Fact]
        public void SetWithTheOldNameRenames()
        {
            var repository = Repositories[EnvironmentScope.User];
            repository.Set(new Variable(EnvironmentScope.User, Prefix + "OLD", "value"));

            // Passing the old variable as the second argument renames it: the old name is deleted
            // and the new one written.
            repository.Set(new Variable(EnvironmentScope.User, Prefix + "RENAMED", "value"), repository.Get(Prefix + "OLD"));

            Assert.Null(Stored(EnvironmentScope.User, Prefix + "OLD"));
            Assert.Equal("value", Stored(EnvironmentScope.User, Prefix + "RENAMED").Value);
        }

        [Fact]
        public void ValidationErrorsReachTheEditor()
        {
            OpenManager(EnvironmentScope.User);
            ValidationException error = null;
            editor.Error += (sender, e) => error = e.Value;

            list.Create();
            editor.Value = "value";
            // Saving with no name raises Error with a Name failure instead of throwing.
            editor.ExecuteSaveChanges();

            Assert.Equal("Name", error.Failures.First().PropertyName);
            Assert.Equal("Variable name is not set.", error.Failures.First().ErrorMessage);
        }

        public static IEnumerable<object[]> InvalidVariables()
        {
            // The cases are a name containing '=', a 256-character user name, a 1025-character
            // system name, an empty value and a 2049-character value.
            yield return new object[] { EnvironmentScope.User, Prefix + "A=B", "value", "Name" };
            yield return new object[] { EnvironmentScope.User, Prefix.PadRight(256, 'N'), "value", "Name" };
            yield return new object[] { EnvironmentScope.System, Prefix.PadRight(1025, 'N'), "value", "Name" };
            yield return new object[] { EnvironmentScope.User, Prefix + "EMPTY", "", "Value" };
            yield return new object[] { EnvironmentScope.User, Prefix + "LONG", new string('v', 2049), "Value" };
        }

        [Theory]
        [MemberData(nameof(InvalidVariables))]
        public void SetRefusesAnInvalidVariableAndWritesNothing(EnvironmentScope scope, string name, string value, string property)
        {
            var error = Assert.Throws<ValidationException>(() => Repositories[scope].Set(new Variable(scope, name, value)));

            Assert.Contains(error.Failures, f => f.PropertyName == property);
            // A refused variable leaves nothing behind in the scope's key.
            Assert.Null(Stored(scope, name));
        }

        [Fact]
        public void NameLengthLimitDependsOnTheScope()
        {
            var name = Prefix.PadRight(256, 'N');
            var validator = new VariableValidator();

            // A 256-character name passes for System but not for User, whose limit is 255.
            Assert.True(validator.ValidateForCreate(new Variable(EnvironmentScope.System, name, "value")).IsValid);
            var error = Assert.Throws<ValidationException>(() => Repositories[EnvironmentScope.User].Set(new Variable(EnvironmentScope.User, name, "value")));
            Assert.Equal("Variable name can't exceed length of 255 characters.", error.Failures.Single().ErrorMessage);
        }

        [Fact]
        public void RemoveChecksTheNameOnly()
        {
            var repository = Repositories[EnvironmentScope.User];
            repository.Set(new Variable(EnvironmentScope.User, Prefix + "GONE", "value"));

            // Removal succeeds even with an empty value, since only the name is checked. An empty
            // name is still refused.
            repository.Remove(new Variable(EnvironmentScope.User, Prefix + "GONE", ""));

            Assert.Null(Stored(EnvironmentScope.User, Prefix + "GONE"));
            Assert.Throws<ValidationException>(() => repository.Remove(new Variable(EnvironmentScope.User, "", "value")));
        }
    }
}
