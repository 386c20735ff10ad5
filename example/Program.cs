/*
 * Scripts one scene end to end. A tagged main camera and an object named UIDraggingDummy come
 * first. Numbered sections then each build objects, add components, run frames with a fixed 0.1
 * second step, simulate clicks and drags, and print positions, angles, the last frame's GUI text
 * and flags. Sections share state: the error sign's renderer is read again later, and singletons
 * such as StringRetriever.The and the dialog boxes keep what earlier sections left. A component
 * added here gets Awake and OnEnable at once but Start only on the next frame, so sections run a
 * frame before reading results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ControllerMenuExt.Scripts.Tools.MeasureTool;
using UIComponents.Script;
using UIComponents.Scripts;
using UIComponents.Scripts.GUI.ErrorHandlerMessage;
using UIComponents.Scripts.StringsRetriever;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays the Unity host on the engine stand-in: builds one scene, runs frames, clicks as a user
    /// would and prints what each component did.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // Tagged MainCamera so that Camera.main, which searches active objects by that tag,
            // finds this camera; it sits at eye height 1.6.
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 1.6f, 0);
            // Created before any section and never kept in a variable; section 9 reaches it
            // through GameObject.Find, which returns only active objects, and moves it during a
            // drag.
            new GameObject("UIDraggingDummy");

            Title("7. Error sign on Start");
            GameObject sign = new GameObject("ErrorSign");
            SpriteRenderer signRenderer = sign.AddComponent<SpriteRenderer>();
            sign.AddComponent<ErrorSignBlink>();
            // One frame sends Start to ErrorSignBlink before the alpha is read.
            Frames(1);
            // Reads the alpha of the material's _Color; if nothing has set that colour, the
            // material returns a default Color and this prints 0.00.
            Console.WriteLine($"sign alpha {Alpha(signRenderer):F2}");

            Title("3. Localization failure and 13. hiding the dialogs");
            string badTable = Path.Combine(Path.GetTempPath(), "BadStringTable.xml");
            // The table names A twice, so the loader is handed a duplicate key.
            File.WriteAllText(badTable, "<strings><string name=\"A\" value=\"1\" /><string name=\"A\" value=\"2\" /></strings>");
            StringRetriever.The.LoadLocalizedText(badTable);
            // OnGUI runs inside Frame.Run, so anything the failed load puts on screen is only
            // drawn by this frame.
            Frames(1);
            Console.WriteLine($"drawn: {Drawn()}; sign alpha {Alpha(signRenderer):F2}");
            WindowUtils.HideAllDialogWindows();
            // Drawn reports only the last frame's OnGUI, so a frame must run after hiding before
            // the printout can differ.
            Frames(1);
            Console.WriteLine($"after HideAllDialogWindows: {Drawn()}; sign alpha {Alpha(signRenderer):F2}");


            Title("5. String table, read from Config/StringTable.xml by the first lookup");
            StringRetriever strings = StringRetriever.The;
            // Looks up one key and one missing key, to print both results side by side.
            Console.WriteLine("OK_BUTTON_TEXT -> " + strings.GetLocalizedValue("OK_BUTTON_TEXT") + ", NO_SUCH_KEY -> " + strings.GetLocalizedValue("NO_SUCH_KEY"));
            strings.LoadLocalizedText(new List<string> { "QUALITY_LOW", "QUALITY_HIGH" }, new List<string> { "Low quality", "High quality" });
            Console.WriteLine("added QUALITY_LOW -> " + strings.GetLocalizedValue("QUALITY_LOW"));

            Title("6. Localized dropdown");
            GameObject dropdownObject = new GameObject("Dropdown");
            Dropdown dropdown = dropdownObject.AddComponent<Dropdown>();
            // The dropdown starts with one option of its own, so the printout shows whether
            // InitDropdownOptions keeps or replaces it.
            dropdown.AddOptions(new List<string> { "editor option" });
            // m_Options is set after AddComponent has already sent Awake and OnEnable, so only the
            // component's Start, run by the next frame, sees these keys.
            dropdownObject.AddComponent<InitDropdownOptions>().m_Options = new List<string> { "QUALITY_LOW", "QUALITY_HIGH" };
            Frames(1);
            Console.WriteLine("options: " + string.Join(", ", dropdown.options.Select(option => option.text)));

            Title("13. Window utilities");
            // The screen starts at 1920x1080, and each WindowUtils call below is printed right
            // after, without running a frame.
            Console.WriteLine($"screen {Screen.width}x{Screen.height}");
            WindowUtils.SetSplashScreenWindow();
            Console.WriteLine($"splash screen {Screen.width}x{Screen.height}");
            WindowUtils.RestoreNormalWindow();
            Console.WriteLine($"restored {Screen.width}x{Screen.height}");

            Title("1. Message dialog and 7. error sign");
            // Both messages are shown before any frame runs; the loop below then prints what each
            // of three frames draws.
            DialogBox.The.Show(new InformationMessage("The model was saved."));
            DialogBox.The.Show(new InformationMessage("A second message is not shown."));
            for (int i = 0; i < 3; i++)
            {
                Frames(1);
                Console.WriteLine($"drawn: {Drawn()}; sign alpha {Alpha(signRenderer):F2}");
            }
            Click("OK");
            Console.WriteLine($"after the frame: {Drawn()}; sign alpha {Alpha(signRenderer):F2}");

            Title("4. Keyboard options");
            KeyboardOptionsDialogBox.The.Show();
            Frames(1);
            Console.WriteLine("drawn: " + Drawn());
            Click("Got it");
            Console.WriteLine("after the frame: " + Drawn());

            Title("8. Dialog arrival");
            GameObject dialog = new GameObject("Dialog");
            RectTransform dialogRect = dialog.AddComponent<RectTransform>();
            dialogRect.sizeDelta = new Vector2(400, 300);
            dialogRect.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            dialogRect.position = new Vector3(2, 0, 3);
            dialog.AddComponent<DialogLoadingBehavior>();
            Console.WriteLine($"before: position {dialogRect.position}");
            Frames(1);
            // eulerAngles gives 0..360, so a small backward tilt prints near 360 rather than as a
            // negative number.
            Console.WriteLine($"started: position {dialogRect.position}, tilt {dialogRect.rotation.eulerAngles.x:F1}");
            // Fifteen frames of 0.1 s put the printout 1.5 seconds of time after the frame that
            // ran the component's Start.
            Frames(15);
            Console.WriteLine($"arrived: position {dialogRect.position}, tilt {dialogRect.rotation.eulerAngles.x:F1}");

            Title("9. Window dragging");
            RectTransform first = Window("Window1", new Vector3(0, 1, 2));
            RectTransform second = Window("Window2", new Vector3(1, 1, 2));
            DragWindow drag = new GameObject("DragBar").AddComponent<DragWindow>();
            // m_windowsToDrag is filled through reflection because the field is not public, as a
            // scene would fill it.
            Set(drag, "m_windowsToDrag", new List<RectTransform> { first, second });
            // These events are static, so the handlers stay attached for the rest of the run.
            DragWindow.OnDragStarted += () => Console.WriteLine("OnDragStarted");
            DragWindow.OnDragEnded += () => Console.WriteLine("OnDragEnded");
            Frames(1);
            // Only the position is filled; pressEventCamera stays null.
            PointerEventData pointer = new PointerEventData { position = new Vector2(0, 1) };
            drag.OnBeginDrag(pointer);
            // The dummy moves by (0.5, 0.25, 0) between OnBeginDrag and OnDrag, so OnDrag sees it
            // displaced from where the drag began.
            GameObject.Find("UIDraggingDummy").transform.position += new Vector3(0.5f, 0.25f, 0);
            drag.OnDrag(pointer);
            // A frame runs so Update, including that of any FaceCamera on the windows, can act
            // before the printout.
            Frames(1);
            // The true or false in brackets says whether each window has a FaceCamera component at
            // that moment.
            Console.WriteLine($"dragging: {first.position} facing {first.rotation.eulerAngles} ({first.GetComponent<FaceCamera>() != null}), {second.position} facing {second.rotation.eulerAngles} ({second.GetComponent<FaceCamera>() != null})");
            drag.OnEndDrag(pointer);
            Console.WriteLine($"ended: FaceCamera on the windows: {first.GetComponent<FaceCamera>() != null}, {second.GetComponent<FaceCamera>() != null}");

            Title("10. Note card");
            GameObject card = new GameObject("NoteCard");
            NoteDialogEvents note = card.AddComponent<NoteDialogEvents>();
            // Only the front face's text child starts active; Faces uses that child to tell which
            // side shows.
            RectTransform front = Face("Front", card.transform, true);
            RectTransform back = Face("Back", card.transform, false);
            Set(note, "frontCanvas", front.gameObject);
            Set(note, "backCanvas", back.gameObject);
            Frames(1);
            for (int flip = 1; flip <= 2; flip++)
            {
                // Each flip is sampled after 3 frames (0.3 s) and again after 10 more, 1.3 s after
                // the click in all.
                note.OnClickFlipButton();
                Frames(3);
                Console.WriteLine($"flip {flip}, half way: {Faces(front, back)}");
                Frames(10);
                Console.WriteLine($"flip {flip}: {Faces(front, back)}");
            }
            note.OnClickDoneButton();
            Frames(1);
            // A destroyed object compares equal to null, so this prints true once the card is
            // gone, though the variable still holds the reference.
            Console.WriteLine($"done: card destroyed {card == null}");

            Title("11. Tool canvas");
            GameObject toolDialog = new GameObject("ToolDialog");
            GameObject toolCanvas = new GameObject("ToolCanvas");
            // The canvas sits under ToolDialog, and the last printout checks whether that parent,
            // not the canvas, was destroyed.
            toolCanvas.transform.parent = toolDialog.transform;
            CanvasToolInteraction tool = toolCanvas.AddComponent<CanvasToolInteraction>();
            RectTransform toolFront = Face("ToolFront", toolCanvas.transform, true);
            RectTransform toolBack = Face("ToolBack", toolCanvas.transform, false);
            Set(tool, "m_frontCanvas", toolFront.gameObject);
            Set(tool, "m_backCanvas", toolBack.gameObject);
            // Static event: this handler stays attached for the rest of the run.
            CanvasToolInteraction.ClickDoneButton += () => Console.WriteLine("ClickDoneButton raised");
            Frames(1);
            tool.OnClickFlipButton();
            // Thirteen frames, the same 1.3 s that the note card section gave a full flip.
            Frames(13);
            Console.WriteLine($"flip: {Faces(toolFront, toolBack)}");
            tool.OnClickDoneButton();
            Frames(1);
            Console.WriteLine($"done: parent destroyed {toolDialog == null}");

            Title("12. Tabs");
            GameObject tabs = new GameObject("Tabs");
            // Tabs stays inactive while the component and its fields are set, because AddComponent
            // on an inactive object sends no Awake or OnEnable; SetActive(true) below sends them
            // once the toggles, pages and ExitButton are all assigned.
            tabs.SetActive(false);
            TabControllerUI tabController = tabs.AddComponent<TabControllerUI>();
            tabController.Toggle1 = Tab("Tab1");
            tabController.Toggle2 = Tab("Tab2");
            tabController.PageView1 = new GameObject("Page1");
            tabController.PageView2 = new GameObject("Page2");
            tabController.PageView2.SetActive(false);
            tabController.ExitButton = new GameObject("Exit").AddComponent<Button>();
            tabController.onExitButtonClicked.AddListener(() => Console.WriteLine("onExitButtonClicked raised"));
            tabs.SetActive(true);
            // No frame runs between these steps, so each printout shows what setting isOn changed
            // at once.
            tabController.Toggle1.isOn = true;
            Console.WriteLine(Pages(tabController));
            tabController.Toggle1.isOn = false;
            tabController.Toggle2.isOn = true;
            Console.WriteLine(Pages(tabController));
            tabController.Toggle2.isOn = false;
            tabController.Toggle1.isOn = true;
            Console.WriteLine(Pages(tabController));
            // Invokes the button's click event directly, with no frame.
            tabController.ExitButton.onClick.Invoke();

            Title("2. Error dialog");
            ErrorDialogBox.The.Show(new WarningError("The scan is incomplete."));
            Frames(1);
            Console.WriteLine("drawn: " + Drawn());
            Click("OK");
            Console.WriteLine("after the frame: " + Drawn());
            // Passes a system exception to the error dialog; the two Shows that follow come before
            // its Quit button is clicked.
            ErrorDialogBox.The.OpenSystemException(new OutOfMemoryException());
            Frames(1);
            Console.WriteLine("drawn: " + Drawn());
            ErrorDialogBox.The.Show(new WarningError("A later warning."));
            DialogBox.The.Show(new InformationMessage("A later message."));
            Frames(1);
            Console.WriteLine("after later Shows: " + Drawn());
            Click("Quit");
            // hasQuit becomes true only through Application.Quit.
            Console.WriteLine($"application quit: {Application.hasQuit}");
        }

        private static void Title(string text)
        {
            Console.WriteLine();
            Console.WriteLine("== " + text);
        }

        private static void Frames(int count)
        {
            // With count 0 or less no frame runs; each frame adds a fixed 0.1 s to Time.time and
            // one to Time.frameCount.
            for (int i = 0; i < count; i++)
            {
                Frame.Run(0.1f);
            }
        }

        /// <summary>
        /// Clicks a button of the window drawn now, then runs one more frame.
        /// </summary>
        private static void Click(string buttonText)
        {
            // Queues the click; the next frame lets the first GUILayout.Button drawn with this
            // text return true, once, and the second frame redraws so Drawn shows the state after
            // the click. A click whose button is never drawn stays queued and fires on a later
            // frame.
            Frame.Click(buttonText);
            Frames(1);
            Console.WriteLine("clicked " + buttonText);
            Frames(1);
        }

        private static string Drawn()
        {
            // Entries are joined with " | " and newlines inside a text become " / ", so each
            // result stays on one console line.
            return Frame.Drawn.Count == 0 ? "nothing" : string.Join(" | ", Frame.Drawn).Replace("\n", " / ");
        }

        private static float Alpha(SpriteRenderer renderer)
        {
            return renderer.material.GetColor("_Color").a;
        }

        /// <summary>
        /// Sets a serialized field as a scene would, private or not.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            // GetField returns null for a name the type does not declare, and SetValue then throws
            // a NullReferenceException; private fields of base classes are not searched.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        private static RectTransform Window(string name, Vector3 position)
        {
            // Adding a RectTransform replaces the object's Transform, so the position set next
            // lands on the RectTransform.
            RectTransform window = new GameObject(name).AddComponent<RectTransform>();
            window.position = position;
            return window;
        }

        /// <summary>
        /// One face of a card, with a text child shown only when the face is.
        /// </summary>
        private static RectTransform Face(string name, Transform parent, bool shown)
        {
            // Every face starts at (0, 1.6, 1), one unit in front of the camera at (0, 1.6, 0),
            // before it is parented.
            RectTransform face = Window(name, new Vector3(0, 1.6f, 1));
            face.parent = parent;
            GameObject text = new GameObject(name + "Text");
            text.transform.parent = face;
            text.SetActive(shown);
            return face;
        }

        private static string Faces(RectTransform front, RectTransform back)
        {
            // The first child is the text made by Face; for a face with no child, First would
            // throw.
            string showing = front.Cast<Transform>().First().gameObject.activeSelf ? front.gameObject.name : back.gameObject.name;
            // The y angles print rounded, in 0..360.
            return $"{showing} shows; {front.gameObject.name} at {front.rotation.eulerAngles.y:F0}, {back.gameObject.name} at {back.rotation.eulerAngles.y:F0}";
        }

        private static Toggle Tab(string name)
        {
            Toggle toggle = new GameObject(name).AddComponent<Toggle>();
            GameObject label = new GameObject(name + "Label");
            label.transform.parent = toggle.transform;
            // The Text sits on a child, so Pages finds it through GetComponentInChildren, which
            // searches the object and then its active children.
            label.AddComponent<Text>().text = name;
            label.AddComponent<Image>();
            return toggle;
        }

        private static string Pages(TabControllerUI tabs)
        {
            Text label1 = tabs.Toggle1.GetComponentInChildren<Text>();
            Text label2 = tabs.Toggle2.GetComponentInChildren<Text>();
            // fontStyle prints Normal or Bold for each tab label.
            return $"Page1 shown {tabs.PageView1.activeSelf}, Page2 shown {tabs.PageView2.activeSelf}; labels {label1.fontStyle}, {label2.fontStyle}";
        }
    }
}
