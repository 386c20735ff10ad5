/*
 * Drives scene components through the Host's simulated frames and checks what they do: an error
 * sign's blink, a dialog's approach to the camera, dragging windows, flipping two kinds of cards
 * and switching tabs. Each test builds its objects from new GameObjects, writes private serialized
 * fields through Set, advances time with Run and then asserts on transforms, active flags, events
 * or captured console output. Faces and AssertTurned hold the card setup and the after-turn check
 * shared by the three flip tests, and Tabs builds the tab controller for the last two tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ControllerMenuExt.Scripts.Tools.MeasureTool;
using UIComponents.Script;
using UIComponents.Scripts;
using UIComponents.Scripts.GUI.ErrorHandlerMessage;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ComponentTests : Host
    {
        /// <summary>
        /// A card's two faces under it, each with a child shown only while the face is, set on
        /// the component's two fields.
        /// </summary>
        private static (RectTransform front, RectTransform back) Faces(MonoBehaviour card, string frontField, string backField)
        {
            // Each face starts at (0, 1.6, 1), 1 in front of the Host's camera at its height, and
            // is parented under the card.
            RectTransform[] faces = new RectTransform[2];
            for (int i = 0; i < 2; i++)
            {
                faces[i] = Window("Face" + i, new Vector3(0, 1.6f, 1));
                faces[i].parent = card.transform;
                GameObject text = new GameObject("Text" + i);
                text.transform.parent = faces[i];
                // Only the first face's child starts active, so the front shows and the back is
                // hidden before any flip; AssertTurned reads these children to tell which face
                // shows.
                text.SetActive(i == 0);
            }
            // The caller passes the field names because they differ: NoteDialogEvents uses
            // frontCanvas and backCanvas, CanvasToolInteraction m_frontCanvas and m_backCanvas.
            Set(card, frontField, faces[0].gameObject);
            Set(card, backField, faces[1].gameObject);
            return (faces[0], faces[1]);
        }

        private static void AssertTurned(RectTransform shown, RectTransform hidden, float angle)
        {
            // Each face has one child, made in Faces, so First gets its Text object; the shown
            // face's must be active and the hidden face's inactive.
            Assert.True(shown.Cast<Transform>().First().gameObject.activeSelf);
            Assert.False(hidden.Cast<Transform>().First().gameObject.activeSelf);
            // Both faces must have reached the same y angle, compared to one decimal place.
            Assert.Equal(angle, shown.rotation.eulerAngles.y, 1);
            Assert.Equal(angle, hidden.rotation.eulerAngles.y, 1);
        }

        [Fact]
        public void ErrorSignBlinksWhileAnErrorShows()
        {
            GameObject sign = new GameObject("ErrorSign");
            Material material = sign.AddComponent<SpriteRenderer>().material;
            sign.AddComponent<ErrorSignBlink>();
            // A frame with no dialog showing must leave the alpha at 0.
            Run(1);
            Assert.Equal(0, material.GetColor("_Color").a);
            DialogBox.The.Show(new InformationMessage("error"));
            Run(3);
            // While the message shows, the alpha must follow the absolute sine of twice the
            // current Time.time; the next line rules out a frame where that sine is 0.
            Assert.Equal(Mathf.Abs(Mathf.Sin(Time.time * 2)), material.GetColor("_Color").a);
            Assert.NotEqual(0, material.GetColor("_Color").a);
            // Clicking OK closes the message, after which the alpha must drop back to 0.
            Frame.Click("OK");
            Run(1);
            Assert.Equal(0, material.GetColor("_Color").a);
        }

        [Fact]
        public void DialogArrivesInFrontOfTheCameraTilting()
        {
            RectTransform dialog = Window("Dialog", new Vector3(2, 0, 3));
            dialog.sizeDelta = new Vector2(400, 300);
            dialog.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            dialog.gameObject.AddComponent<DialogLoadingBehavior>();
            // Frames here are 0.01 s: after one the dialog must already be tilted 30 degrees about
            // x; after 130 more (1.3 s) it must rest at (0, 1.45, 1), 1 ahead of and 0.15 below
            // the camera, tilted between 350 and 350.5 degrees, about -10.
            Run(1, 0.01f);
            Assert.Equal(30, dialog.rotation.eulerAngles.x, 1);
            Run(130, 0.01f);
            Near(new Vector3(0, 1.45f, 1), dialog.position);
            Assert.InRange(dialog.rotation.eulerAngles.x, 350, 350.5);
        }

        [Fact]
        public void DragWindowMovesTheWindowsByTheDummy()
        {
            GameObject dummy = new GameObject("UIDraggingDummy");
            RectTransform first = Window("Window1", new Vector3(0, 1, 2));
            RectTransform second = Window("Window2", new Vector3(1, 1, 2));
            DragWindow drag = new GameObject("DragBar").AddComponent<DragWindow>();
            Set(drag, "m_windowsToDrag", new List<RectTransform> { first, second });
            List<string> events = new List<string>();
            // These are static events, so the handlers added here stay subscribed after the test
            // ends.
            DragWindow.OnDragStarted += () => events.Add("started");
            DragWindow.OnDragEnded += () => events.Add("ended");
            Run(1);
            PointerEventData pointer = new PointerEventData { position = new Vector2(0, 1) };
            drag.OnBeginDrag(pointer);
            // Moving the dummy by (0.5, 0.25, 0) between begin and drag must move each window by
            // the same offset: (0, 1, 2) to (0.5, 1.25, 2) and (1, 1, 2) to (1.5, 1.25, 2).
            dummy.transform.position += new Vector3(0.5f, 0.25f, 0);
            drag.OnDrag(pointer);
            Run(1);
            Near(new Vector3(0.5f, 1.25f, 2), first.position);
            Near(new Vector3(1.5f, 1.25f, 2), second.position);
            // After that frame the first window must point its forward at the camera, while the
            // second still faces +z but carries a FaceCamera component.
            Near((Camera.main.transform.position - first.position).normalized, first.forward);
            Near(new Vector3(0, 0, 1), second.forward);
            Assert.NotNull(second.GetComponent<FaceCamera>());
            // Ending the drag must raise OnDragEnded after OnDragStarted and leave neither window
            // with a FaceCamera.
            drag.OnEndDrag(pointer);
            Assert.Equal(new[] { "started", "ended" }, events);
            Assert.Null(first.GetComponent<FaceCamera>());
            Assert.Null(second.GetComponent<FaceCamera>());
        }

        [Fact]
        public void NoteCardFlipsToItsBackAndDoneDestroysIt()
        {
            NoteDialogEvents note = new GameObject("NoteCard").AddComponent<NoteDialogEvents>();
            (RectTransform front, RectTransform back) = Faces(note, "frontCanvas", "backCanvas");
            Run(1);
            // One frame runs before the flip; six more must finish the turn to 180 degrees with
            // the back shown.
            note.OnClickFlipButton();
            Run(6);
            AssertTurned(back, front, 180);
            note.OnClickDoneButton();
            Run(1);
            // The check uses == because a destroyed Unity object compares equal to null only
            // through Unity's overloaded operator.
            Assert.True(note.gameObject == null);
        }

        [Fact]
        public void ToolCanvasFlipsAndDoneClosesItsParent()
        {
            GameObject toolDialog = new GameObject("ToolDialog");
            CanvasToolInteraction tool = new GameObject("ToolCanvas").AddComponent<CanvasToolInteraction>();
            // The tool canvas sits under a parent dialog, and Done must destroy that parent.
            tool.transform.parent = toolDialog.transform;
            (RectTransform front, RectTransform back) = Faces(tool, "m_frontCanvas", "m_backCanvas");
            int done = 0;
            // Done raises the static ClickDoneButton event at once, as the count checked before
            // the next Run shows.
            CanvasToolInteraction.ClickDoneButton += () => done++;
            Run(1);
            tool.OnClickFlipButton();
            Run(6);
            AssertTurned(back, front, 180);
            tool.OnClickDoneButton();
            Assert.Equal(1, done);
            Run(1);
            Assert.True(toolDialog == null);
        }

        [Fact]
        public void NoteCardTurnsBackOnItsSecondFlipWhileToolCanvasTurnsOn()
        {
            NoteDialogEvents note = new GameObject("NoteCard").AddComponent<NoteDialogEvents>();
            (RectTransform noteFront, RectTransform noteBack) = Faces(note, "frontCanvas", "backCanvas");
            CanvasToolInteraction tool = new GameObject("ToolCanvas").AddComponent<CanvasToolInteraction>();
            (RectTransform toolFront, RectTransform toolBack) = Faces(tool, "m_frontCanvas", "m_backCanvas");
            Run(1);
            // Both cards flip together, then flip again once the first turn is done.
            note.OnClickFlipButton();
            tool.OnClickFlipButton();
            Run(6);
            note.OnClickFlipButton();
            tool.OnClickFlipButton();
            Run(1);
            // A quarter of the way through the second turn: the note card turns back, the tool on.
            Assert.Equal(157.5, noteBack.rotation.eulerAngles.y, 1);
            // 202.5 is 22.5 degrees past 180 and the note card's 157.5 is 22.5 short of it, so the
            // two backs leave 180 in opposite directions; five more frames must bring both to 0
            // with the fronts shown.
            Assert.Equal(202.5, toolBack.rotation.eulerAngles.y, 1);
            Run(5);
            AssertTurned(noteFront, noteBack, 0);
            AssertTurned(toolFront, toolBack, 0);
        }

        /// <summary>
        /// Tabs set up as a scene would, before their first activation, with page 1 on.
        /// </summary>
        private static TabControllerUI Tabs()
        {
            // The object stays inactive while its fields are filled, so what runs on activation
            // finds every toggle, page and button in place; Toggle1 is turned on only after
            // activation.
            GameObject go = new GameObject("Tabs");
            go.SetActive(false);
            TabControllerUI tabs = go.AddComponent<TabControllerUI>();
            tabs.Toggle1 = new GameObject("Tab1").AddComponent<Toggle>();
            tabs.Toggle2 = new GameObject("Tab2").AddComponent<Toggle>();
            foreach (Toggle toggle in new[] { tabs.Toggle1, tabs.Toggle2 })
            {
                // Each toggle gets a child holding the Text and Image that the tests read back
                // through GetComponentInChildren.
                GameObject label = new GameObject("Label");
                label.transform.parent = toggle.transform;
                label.AddComponent<Text>();
                label.AddComponent<Image>();
            }
            tabs.PageView1 = new GameObject("Page1");
            tabs.PageView2 = new GameObject("Page2");
            tabs.ExitButton = new GameObject("Exit").AddComponent<Button>();
            go.SetActive(true);
            tabs.Toggle1.isOn = true;
            return tabs;
        }

        [Fact]
        public void TabsShowThePageOfTheToggleThatIsOn()
        {
            TabControllerUI tabs = Tabs();
            // The console is swapped for a StringWriter only around the two toggle changes and
            // restored before any assertion can throw.
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            tabs.Toggle1.isOn = false;
            tabs.Toggle2.isOn = true;
            Console.SetOut(console);
            Assert.Equal((false, true), (tabs.PageView1.activeSelf, tabs.PageView2.activeSelf));
            Assert.Equal((FontStyle.Normal, FontStyle.Bold), (tabs.Toggle1.GetComponentInChildren<Text>().fontStyle, tabs.Toggle2.GetComponentInChildren<Text>().fontStyle));
            Assert.Equal((false, true), (tabs.Toggle1.GetComponentInChildren<Image>().enabled, tabs.Toggle2.GetComponentInChildren<Image>().enabled));
            // One line per handler, in this order, with carriage returns removed so the check
            // holds with either newline convention; the Toggle1 change made in Tabs came before
            // the capture and is absent.
            Assert.Equal("OnToggle1ValueChanged\nOnToggle2ValueChanged\n", log.ToString().Replace("\r", ""));
            int exits = 0;
            tabs.onExitButtonClicked.AddListener(() => exits++);
            // Invoking onClick stands in for a click and must reach the controller's
            // onExitButtonClicked exactly once.
            tabs.ExitButton.onClick.Invoke();
            Assert.Equal(1, exits);
        }

        [Fact]
        public void DisabledTabsNoLongerRaiseExit()
        {
            TabControllerUI tabs = Tabs();
            int exits = 0;
            tabs.onExitButtonClicked.AddListener(() => exits++);
            // Once the component is disabled, the same click must no longer reach
            // onExitButtonClicked.
            tabs.enabled = false;
            tabs.ExitButton.onClick.Invoke();
            Assert.Equal(0, exits);
        }
    }
}
