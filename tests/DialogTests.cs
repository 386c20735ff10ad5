/*
 * Checks the dialog singletons through what the Host's frame reports as drawn: each test shows a
 * dialog, runs frames, compares Frame.Drawn entry by entry and clicks buttons by caption. Beyond
 * drawing, it checks that Quit sets Application.hasQuit, that WindowUtils resizes the screen and
 * hides dialogs, and the rules between dialogs: a second show keeps the first message, a quit
 * fatal error blocks later shows, and a warning hides the keyboard options.
 */
using System;
using System.Linq;
using Interfaces.Scripts;
using UIComponents.Scripts;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DialogTests : Host
    {
        [Fact]
        public void MessageDialogDrawsTheMessageAndClosesOnOk()
        {
            DialogBox.The.Show(new InformationMessage("Saved."));
            Run(1);
            Assert.Equal(new[] { "Window: Information", "Bold: Information", "Label: Saved.", "Button: OK" }, Frame.Drawn);
            Frame.Click("OK");
            Run(2);
            Assert.Empty(Frame.Drawn);
        }

        [Theory]
        [InlineData(typeof(OutOfMemoryException), "The application ran out of memory.")]
        [InlineData(typeof(InvalidOperationException), "An unknown error has occurred.")]
        public void SystemExceptionShowsAFatalErrorWhoseQuitQuits(Type exception, string body)
        {
            // Out of memory gets its own body text while InvalidOperationException gets the
            // generic one, and the body ends with a newline.
            ErrorDialogBox.The.OpenSystemException((Exception)Activator.CreateInstance(exception));
            Run(1);
            Assert.Equal(new[] { "Window: Fatal error", "Bold: The application has to close", "Label: " + body + Environment.NewLine, "Button: Quit" }, Frame.Drawn);
            Frame.Click("Quit");
            Run(1);
            Assert.True(Application.hasQuit);
        }

        [Fact]
        public void KeyboardOptionsDrawsTheShortcutsAndClosesOnGotIt()
        {
            KeyboardOptionsDialogBox.The.Show();
            Run(1);
            Assert.Equal("Window: Keyboard options", Frame.Drawn[0]);
            // The shortcuts are one drawn entry of five newline-separated lines, the last being
            // the tutorial key.
            Assert.Equal(5, Frame.Drawn[1].Split('\n').Length);
            Assert.EndsWith("T - Turn the tutorial off", Frame.Drawn[1]);
            Assert.Equal("Button: Got it", Frame.Drawn[2]);
            Frame.Click("Got it");
            Run(2);
            Assert.Empty(Frame.Drawn);
        }

        [Fact]
        public void WindowUtilsSizeTheSplashScreenAndHideTheDialogs()
        {
            WindowUtils.SetSplashScreenWindow();
            Assert.Equal((1026, 514), (Screen.width, Screen.height));
            WindowUtils.RestoreNormalWindow();
            Assert.Equal((1920, 1080), (Screen.width, Screen.height));
            KeyboardOptionsDialogBox.The.Show();
            // Hiding must also cover a dialog shown just before it, within the same frame.
            WindowUtils.HideAllDialogWindows();
            Run(1);
            Assert.Empty(Frame.Drawn);
        }

        [Fact]
        public void ASecondShowKeepsTheFirstMessage()
        {
            DialogBox.The.Show(new InformationMessage("first"));
            DialogBox.The.Show(new InformationMessage("second"));
            Run(1);
            Assert.Contains("Label: first", Frame.Drawn);
            Assert.DoesNotContain("Label: second", Frame.Drawn);
        }

        [Fact]
        public void AfterAFatalErrorEveryLaterShowIsIgnored()
        {
            // The fatal error is shown and quit first; the three later shows, of three different
            // dialogs, must then draw nothing.
            ErrorDialogBox.The.Show(new FatalError("fatal"));
            Run(1);
            Frame.Click("Quit");
            Run(1);
            DialogBox.The.Show(new InformationMessage("info"));
            ErrorDialogBox.The.Show(new WarningError("warning"));
            KeyboardOptionsDialogBox.The.Show();
            Run(1);
            Assert.Empty(Frame.Drawn);
        }

        [Fact]
        public void AShowingTaggedDialogIsHiddenWhenAnotherDialogShows()
        {
            KeyboardOptionsDialogBox.The.Show();
            ErrorDialogBox.The.Show(new WarningError("warning"));
            Run(1);
            // Only the warning's window may be drawn; the keyboard options, shown first, must be
            // hidden rather than drawn beside it.
            Assert.Equal(new[] { "Window: Warning" }, Frame.Drawn.Where(line => line.StartsWith("Window")));
        }
    }
}
