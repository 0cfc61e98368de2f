/*
 * Acts as the scene-wide access point to the game's UI. On Awake it registers itself as the static
 * Instance and looks up every popup, HUD element, tutorial node and the event system by child name
 * under its own transform. Init must be called after Awake: it initializes each component in turn
 * and finishes by pushing texts through UpdateTexts. Other code reaches the components through the
 * read-only properties, which stay null until Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Welnora.UI;
using SmartLocalization;

namespace Welnora.UI
{
    public class UIManager : MonoBehaviour
    {
        public GameObject Blocker
        {
            get;
            private set;
        }

        public LevelStartPopup LevelStartPopup
        {
            get;
            private set;
        }

        public LevelEndPopup LevelEndPopup
        {
            get;
            private set;
        }

        public SettingsPopup SettingsPopup
        {
            get;
            private set;
        }

        public SkinPopup SkinPopup
        {
            get;
            private set;
        }

        public SkinPreviewPopup SkinPreviewPopup
        {
            get;
            private set;
        }

        public LanguagePopup LanguagePopup
        {
            get;
            private set;
        }

        public BuyGemsPopup BuyGemsPopup
        {
            get;
            private set;
        }

		public StaticTutorial StaticTutorial
		{
			get;
			private set;
		}

        public DynamicTutorialPopup DynamicTutorial
        {
            get;
            private set;
        }

        public GameObject TutorialHint
        {
            get;
            private set;
        }

        public ScoreUI ScoreUI
        {
            get;
            private set;
        }

        public SoundSettingsPanel SoundSettingPanel
        {
            get;
            private set;
        }

        public GemUI GemUI
        {
            get;
            private set;
        }

        public GemAddedUI GemAddedUI
        {
            get;
            private set;
        }

        public HelpUI HelpUI
        {
            get;
            private set;
        }

        public LoadingPopup Loading
        {
            get;
            private set;
        }

        public UISplashImage Splash
        {
            get;
            private set;
        }

        public Transform TutorialStart
        {
            get;
            private set;
        }

        public Transform TutorialObstacles
        {
            get;
            private set;
        }

        public Transform TutorialEnemy
        {
            get;
            private set;
        }

        public Transform TutorialBonus
        {
            get;
            private set;
        }

        public Transform TutorialTouchHinter
        {
            get;
            private set;
        }

        public Image TutorialTouchHinterViewLeft
        {
            get;
            private set;
        }

        public Image TutorialTouchHinterViewRight
        {
            get;
            private set;
        }

        public ScreenFader ScreenFader
        {
            get;
            private set;
        }

        /// <summary>
        /// Set in Awake; if more than one UIManager wakes, the last one assigned replaces the
        /// earlier reference.
        /// </summary>
        public static UIManager Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Canvas on the same GameObject; SetCamera writes its worldCamera.
        /// </summary>
        private Canvas _canvas;

        /// <summary>
        /// Kept private so that only EventSystemSetActive can toggle it.
        /// </summary>
        private GameObject eventSystem;

        private void Awake()
        {
            // Assigned before the lookups, so Instance is already set even if a later lookup
            // throws.
            Instance = this;

            _canvas = GetComponent<Canvas>();
            // Each lookup depends on the child's exact name. FindChild returns null for a missing
            // child, so GetComponent on it throws and every field after that point stays
            // unassigned.
            LevelStartPopup = transform.FindChild("PopupLevelStart").GetComponent<LevelStartPopup>();
            LevelEndPopup = transform.FindChild("PopupLevelEnd").GetComponent<LevelEndPopup>();
            SettingsPopup = transform.FindChild("PopupSettings").GetComponent<SettingsPopup>();
            SkinPopup = transform.FindChild("SkinPopup").GetComponent<SkinPopup>();
            SkinPreviewPopup = transform.FindChild("SkinPreviewPopup").GetComponent<SkinPreviewPopup>();
            LanguagePopup = transform.FindChild("LanguagePopup").GetComponent<LanguagePopup>();
            BuyGemsPopup = transform.FindChild("BuyGemsPopup").GetComponent<BuyGemsPopup>();
            // Tutorial elements sit one level deeper, under the Tutorials child, which is looked
            // up again for each of these fields.
            StaticTutorial = transform.FindChild(UINames.Tutorials).FindChild(UINames.StaticTutorial).GetComponent<StaticTutorial>();
            DynamicTutorial = transform.FindChild(UINames.Tutorials).FindChild(UINames.DynamicTutorial).GetComponent<DynamicTutorialPopup>();
            TutorialHint = transform.FindChild(UINames.Tutorials).FindChild(UINames.TextHint).gameObject;
            Loading = transform.FindChild(UINames.Loading).GetComponent<LoadingPopup>();
            Splash = transform.FindChild(UINames.Splash).GetComponent<UISplashImage>();
            TutorialStart = transform.FindChild(UINames.Tutorials).FindChild(UINames.TutorialStart);
            TutorialObstacles = transform.FindChild(UINames.Tutorials).FindChild(UINames.TutorialObstacle);
            TutorialEnemy = transform.FindChild(UINames.Tutorials).FindChild(UINames.TutorialEnemy);
            TutorialBonus = transform.FindChild(UINames.Tutorials).FindChild(UINames.TutorialBonus);
            TutorialTouchHinter = transform.FindChild(UINames.Tutorials).FindChild(UINames.TutorialTouchHinter);
            // Depends on TutorialTouchHinter being assigned on the line above, because both views
            // are searched for beneath it.
            TutorialTouchHinterViewLeft = TutorialTouchHinter.FindChild(UINames.TutorialTouchHinterViewLeft).GetComponent<Image>();
            TutorialTouchHinterViewRight = TutorialTouchHinter.FindChild(UINames.TutorialTouchHinterViewRight).GetComponent<Image>();
            SoundSettingPanel = transform.FindChild(UINames.SoundSettingsPanel).GetComponent<SoundSettingsPanel>();
            ScoreUI = transform.FindChild(UINames.ScoreUI).GetComponent<ScoreUI>();
            GemUI = transform.FindChild(UINames.GemUI).GetComponent<GemUI>();
            GemAddedUI = transform.FindChild(UINames.GemAddedUI).GetComponent<GemAddedUI>();
            HelpUI = transform.FindChild(UINames.HelpUI).GetComponent<HelpUI>();
            ScreenFader = transform.FindChild(UINames.ScreenFader).GetComponent<ScreenFader>();
            Blocker = transform.FindChild(UINames.Blocker).gameObject;
            eventSystem  = transform.FindChild(UINames.EventSystem).gameObject;
        }

        /// <summary>
        /// Sets the camera the canvas uses for Screen Space - Camera or World Space rendering. It
        /// relies on Awake having found the Canvas; otherwise _canvas is null.
        /// </summary>
        public void SetCamera(Camera camera)
        {
            _canvas.worldCamera = camera;
        }

        /// <summary>
        /// Must run after Awake, because every call goes through the references resolved there.
        /// Components are initialized in the order listed, and texts are applied last, so each
        /// popup is already set up when UpdateTexts reaches it.
        /// </summary>
        public void Init()
        {
            LevelStartPopup.Init();
            LevelEndPopup.Init();
            SettingsPopup.Init();
            SkinPopup.Init();
            LanguagePopup.Init();
            BuyGemsPopup.Init();
            Loading.Init();
            HelpUI.Init();
			StaticTutorial.Init();
            DynamicTutorial.Init();

            // Reset to false on every Init call. This requires the InputManager singleton to exist
            // already, or the access throws.
            Rush.Managers.InputManager.Instance.IsRectAreaNeed = false;

            ScoreUI.Init();
            GemUI.Init();
            SkinPreviewPopup.Init();
            SoundSettingPanel.Init();
            Splash.Init();

            UpdateTexts();
        }

		/// <summary>
		/// Refreshes text on only these seven components. SkinPopup, SkinPreviewPopup, ScoreUI,
		/// GemUI, HelpUI, SoundSettingPanel and Splash are not touched here, so text changes there
		/// need their own calls.
		/// </summary>
		public void UpdateTexts()
		{
            LevelEndPopup.UpdateTexts();
            SettingsPopup.UpdateTexts();
			BuyGemsPopup.UpdateTexts();
			StaticTutorial.UpdateTexts();
            DynamicTutorial.UpdateTexts();
            LanguagePopup.UpdateTexts();
            Loading.UpdateTexts();
		}

        /// <summary>
        /// Switching the EventSystem object off stops UI input events from being dispatched until
        /// it is switched back on.
        /// </summary>
        public void EventSystemSetActive(bool isActive)
        {
            eventSystem.SetActive(isActive);
        }

    }
}
