/*
 * Defines the path editor's routed commands once, in a static constructor. Each command gets a
 * display text, a name and, for all but SetDefault, keyboard shortcuts. The properties stay fixed
 * for the process after that.
 */
using System.Linq;
using System.Windows.Input;

namespace Eveditor.Commands
{
    public static class PathEditorCommands
    {
        public static RoutedUICommand Refresh { get; private set; }
        public static RoutedUICommand Format { get; private set; }
        public static RoutedUICommand AddDirectory { get; private set; }
        public static RoutedUICommand SetDefault { get; private set; }
        public static RoutedUICommand MoveUp { get; private set; }
        public static RoutedUICommand MoveDown { get; private set; }

        static PathEditorCommands()
        {
            // Refresh reuses the built-in navigation command's text and name but is a separate
            // command owned by this class. Handlers bound to NavigationCommands.Refresh therefore
            // won't receive it.
            var refresh = NavigationCommands.Refresh;

            Refresh = new RoutedUICommand(refresh.Text, refresh.Name, typeof(PathEditorCommands));
            Refresh.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control));
            // Ctrl+R is added first, then the built-in command's key gestures are copied over.
            // Non-key gestures, such as mouse gestures, are skipped.
            foreach (var kg in refresh.InputGestures.OfType<KeyGesture>())
                Refresh.InputGestures.Add(kg);

            Format = new RoutedUICommand("Format", "Format", typeof(PathEditorCommands));
            Format.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Control));

            AddDirectory = new RoutedUICommand("Add directory", "AddDirectory", typeof(PathEditorCommands));
            AddDirectory.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Control));

            SetDefault = new RoutedUICommand("Set default", "SetDefault", typeof(PathEditorCommands));

            MoveUp = new RoutedUICommand("Move up", "MoveUp", typeof(PathEditorCommands));
            MoveUp.InputGestures.Add(new KeyGesture(Key.Up, ModifierKeys.Alt));

            MoveDown = new RoutedUICommand("Move down", "MoveDown", typeof(PathEditorCommands));
            MoveDown.InputGestures.Add(new KeyGesture(Key.Down, ModifierKeys.Alt));
        }
    }
}
