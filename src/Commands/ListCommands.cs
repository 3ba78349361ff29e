/*
 * Defines New, Refresh and Remove routed commands for list views. New and Refresh copy the text,
 * name and key gestures of the built-in commands. They can therefore have their own handlers while
 * keeping the familiar shortcuts. Remove is created from scratch.
 */
using System.Linq;
using System.Windows.Input;

namespace Eveditor.Commands
{
    public static class ListCommands
    {
        static ListCommands()
        {
            RoutedUICommand @new = ApplicationCommands.New;

            New = new RoutedUICommand(@new.Text, @new.Name, typeof(ListCommands));            

            foreach (KeyGesture key in @new.InputGestures.OfType<KeyGesture>())
            {
                New.InputGestures.Add(key);
            }

            RoutedUICommand refresh = NavigationCommands.Refresh;

            Refresh = new RoutedUICommand(refresh.Text, refresh.Name, typeof(ListCommands));
            // Ctrl+R is added first, and the gestures of the built-in Refresh command are appended
            // after it.
            Refresh.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control));

            foreach (KeyGesture key in refresh.InputGestures.OfType<KeyGesture>())
            {
                Refresh.InputGestures.Add(key);
            }

            // Remove gets only Ctrl+Delete; plain Delete is not bound to it.
            Remove = new RoutedUICommand("Remove", "Remove", typeof (ListCommands));

            Remove.InputGestures.Add(new KeyGesture(Key.Delete, ModifierKeys.Control));
        }

        

        public static RoutedUICommand New { get; private set; }
        public static RoutedUICommand Remove { get; private set; }
        public static RoutedUICommand Refresh { get; private set; }
    }
}
