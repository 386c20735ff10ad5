/*
 * Controls a two-page tab view. Each toggle shows or hides its page and restyles its own label and
 * image when its value changes, and the exit button is forwarded to a serialized UnityEvent that
 * listeners can hook up in the Inspector. Toggle listeners are attached once in Awake and removed
 * in OnDestroy, while button listeners follow OnEnable/OnDisable, so buttons respond only while
 * the object is active. A static Instance keeps the first component to wake.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using Interfaces.Scripts;

namespace UIComponents.Scripts
{
    public class TabControllerUI : MonoBehaviour
    {
        [Header("Page-Toggles")]
        public ToggleGroup PageToggleGroup;
        [Header("Group-1")]
        public Toggle Toggle1;
        public GameObject PageView1;
        [Header("Group-2")]
        public Toggle Toggle2;       
        public GameObject PageView2;
        [Header("Top Buttons")]
        public Button ExitButton;
        public Button SwitchButton;
        [Header("UI-Events")]
        public OnButtonClickEvent onExitButtonClicked = new OnButtonClickEvent();
        private const string _displayName = "Template UI";
        public string DisplayName { get { return _displayName; } }

        /// <summary>
        /// Set only when empty, so later instances still work but cannot be reached through this
        /// field.
        /// </summary>
        public static TabControllerUI Instance;

        private bool m_IsApplicationQuitting = false;

        public GameObject GetGameObject() { return gameObject; }
        public Transform GetTransform() { return transform; }
        public void Show(bool value) { gameObject.SetActive(value); }

        // Use this for initialization
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }

            // Toggle listeners stay attached across disable/enable cycles and are removed only in
            // OnDestroy.
            EventsSubscriptionForToggles();
        }

        // Update is called once per frame
        private void Update()
        {

        }

        private void OnEnable()
        {
            // During shutdown, OnApplicationQuit is called before OnDisable, so once the flag is
            // set these handlers leave the button listeners as they are.
            if (m_IsApplicationQuitting)
                return;

            if (ExitButton != null)
                ExitButton.onClick.AddListener(Internal_OnExitButtonClicked);
            if (SwitchButton != null)
                SwitchButton.onClick.AddListener(OnSwitchButtonClicked);

        }

        private void OnDisable()
        {
            if (m_IsApplicationQuitting)
                return;

            if (ExitButton != null)
                ExitButton.onClick.RemoveListener(Internal_OnExitButtonClicked);
            if (SwitchButton != null)
                SwitchButton.onClick.RemoveListener(OnSwitchButtonClicked);
        }

        private void OnDestroy()
        {
            EventsUnSubscriptionForToggles();
        }

        private void OnApplicationQuit()
        {
            m_IsApplicationQuitting = true;
        }

        private void EventsSubscriptionForToggles()
        {
            SubscribeToggleButtonChanged(Toggle1, OnToggle1ValueChanged);
            SubscribeToggleButtonChanged(Toggle2, OnToggle2ValueChanged);
        }

        private void EventsUnSubscriptionForToggles()
        {
            UnsubscribeToggleButtonChanged(Toggle1, OnToggle1ValueChanged);
            UnsubscribeToggleButtonChanged(Toggle2, OnToggle2ValueChanged);
        }

        private void SubscribeToggleButtonChanged(Toggle toggle, UnityAction<bool> unityAction)
        {
            // A toggle left unassigned in the Inspector is skipped, so either group can be omitted
            // here.
            if (toggle == null)
                return;

            toggle.onValueChanged.AddListener(unityAction);
        }

        private void UnsubscribeToggleButtonChanged(Toggle toggle, UnityAction<bool> unityAction)
        {
            if (toggle == null)
                return;

            toggle.onValueChanged.RemoveListener(unityAction);
        }

        /// <summary>
        /// Runs on every change of Toggle1. When both toggles share a ToggleGroup, switching tabs
        /// fires false for the old toggle and true for the new one, so the old page hides and the
        /// new page shows.
        /// </summary>
        public void OnToggle1ValueChanged(bool isOn)
        {
            ChangeToggleAppearance(Toggle1, isOn);
            PageView1.SetActive(isOn);
            PSVRLogger.Log("OnToggle1ValueChanged");
        }

        public void OnToggle2ValueChanged(bool isOn)
        {
            ChangeToggleAppearance(Toggle2, isOn);
            PageView2.SetActive(isOn);
            PSVRLogger.Log("OnToggle2ValueChanged");
        }
        
        /// <summary>
        /// GetComponentInChildren searches the toggle itself before its children, so the first Text
        /// and Image found in that order are the ones changed.
        /// </summary>
        private void ChangeToggleAppearance(Toggle toggle, bool isOn)
        {
            //Bold text for selected toggle
            toggle.GetComponentInChildren<Text>().fontStyle = isOn ? FontStyle.Bold : FontStyle.Normal;
            //Image enabled only for selected toggle
            toggle.GetComponentInChildren<Image>().enabled = isOn;            
        }

        private void CloseAllPages()
        {

            
        }

        /// <summary>
        /// Shows or hides the whole GameObject of the given page, and a null page is ignored.
        /// </summary>
        private void SetPageIsActive(MonoBehaviour pageMonoBehaviour, bool isActive)
        {
            if (pageMonoBehaviour == null)
                return;
            pageMonoBehaviour.gameObject.SetActive(isActive);
        }

        private void Internal_OnToggleValueChanged(Toggle toggle)
        {   
            PSVRLogger.Log("Internal_OnToggleValueChanged");

            // The toggle's own image is hidden while it is on and shown while it is off.
            if (toggle.isOn)
            {
                toggle.image.enabled = false;
            }
            else
            {
                toggle.image.enabled = true;
            }
        }

        public void OnSwitchButtonClicked()
        {
        }
        /// <summary>
        /// Reacts only when a page turns on, then calls CloseAllPages.
        /// </summary>
        private void Internal_OnCrossSectionPageValueChanged(bool isOn)
        {
            if (!isOn)
                return;
            CloseAllPages();
        }

        private void Internal_OnExitButtonClicked()
        {
            ThrowOnExitButtonClickedEvent();
        }

        private void ThrowOnExitButtonClickedEvent()
        {
            // Returns early if the serialized event field is null; otherwise every listener added
            // in code or in the Inspector runs.
            if (onExitButtonClicked == null)
                return;
            onExitButtonClicked.Invoke();
        }

        public void DebugEvents(string text)
        {
            PSVRLogger.Log(text);
        }

        /// <summary>
        /// A concrete, non-generic subclass marked Serializable, so Unity can show and save the
        /// event in the Inspector.
        /// </summary>
        [Serializable]
        public class OnButtonClickEvent : UnityEvent
        {

        }

        [Serializable]
        public class OnToggleClickedEvent : UnityEvent<UnityEngine.EventSystems.PointerEventData>
        {

        }
    }
}
