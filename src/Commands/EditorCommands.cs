/*
 * Defines two routed commands for committing or discarding edits. Cancel is bound to Escape. Save
 * reuses the text, name and key gestures of the built-in Save command, yet stays a separate
 * command with its own handlers.
 */
using System.Linq;
using System.Windows.Input;

namespace Eveditor.Commands
{
    public static class EditorCommands
    {
        static EditorCommands()
        {
            CancelChanges = new RoutedUICommand("Cancel changes", "Cancel", typeof(EditorCommands));
            CancelChanges.InputGestures.Add(new KeyGesture(Key.Escape));

            RoutedUICommand save = ApplicationCommands.Save;

            SaveChanges = new RoutedUICommand(save.Text, save.Name, typeof(EditorCommands));

            // Only key gestures are copied, so any other gesture type on the built-in Save command
            // is left behind.
            foreach (KeyGesture key in save.InputGestures.OfType<KeyGesture>())
            {
                SaveChanges.InputGestures.Add(key);
            }
        }

        public static RoutedUICommand SaveChanges { get; private set; }
        public static RoutedUICommand CancelChanges { get; private set; }
    }
}
