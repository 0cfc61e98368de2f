/*
 * Drives the first-run tutorial through one tap handler, OnInput. ShowTutorial subscribes that
 * handler and asks for a fixed Right, Left, Right, Left tap sequence on temporary tiles. Finishing
 * the sequence switches to ready mode, where each later tap advances whichever panel is active:
 * start prompt, touch hints, bonus, obstacles or enemy. PrepareToHideTutorial ends a run by
 * unsubscribing the handler and raising TutorialFinishedEvent. Init must run before most methods,
 * since they rely on the references it caches, and a shown count kept in PlayerPrefs decides
 * whether the tutorial is due.
 */
namespace Welnora.Rush.Managers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Welnora.UI;
    using Welnora.Utils;
    using Welnora.Core.Utils;
    using Welnora.Rush.Gameplay;
    using Welnora.Rush.Skin;

    using UnityEngine;
    using UnityEngine.SceneManagement;

    using DG.Tweening;

    public class TutorialManager : MonoBehaviour
    {
        /// <summary>
        /// Starts with an empty handler, so it can be raised with no subscribers;
        /// PrepareToHideTutorial raises it when a tutorial run ends.
        /// </summary>
        public event Action TutorialFinishedEvent = () => { };

        private const string TutorialShowCountKey = "TutorialShowCount";

        /// <summary>
        /// With a limit of 1, IsTutorialTurnToShow is true only while the stored count is 0. One
        /// completed sequence therefore stops the tutorial until ResetShownCount deletes the key.
        /// </summary>
        private const int TutorialCountToShow = 1;

        /// <summary>
        /// Seconds the timer waits after ShowStaticTutorial before OnTimerElapsed shows the static
        /// tutorial; Init assigns this value to the timer.
        /// </summary>
        private const float TimeToWaitForStaticTutorial = 3f;

        public bool obstacleTutorialIsShown;
        public bool waitingForEnemy;

        private UIManager _uiManager;
        private PlexTimer _timer;
        private InputManager _inputManager;
        private HeroController _heroController;
        private EnemyController _enemyController;

        private TileCreator _tileCreator;
        /// <summary>
        /// The head is the next tap the player must make; ShowTutorial fills the list with Right,
        /// Left, Right, Left and OnInput shortens it from the front.
        /// </summary>
        private List<InputType> _expectedInputSequence;
        private GameObject _tutorialTileLeft;
        private GameObject _tutorialTileRight;
        private GameObject _tutorialHint;
        private UnityEngine.UI.Text _tutorialTapToPlay;

        /// <summary>
        /// Row and column of the next tutorial tile; ShowTutorialParts moves them one row forward
        /// and one column left or right before each placement.
        /// </summary>
        private int _heroCurrentRow;
        private int _heroCurrentCol;

        /// <summary>
        /// When false, OnInput checks taps against the expected sequence; when true, each tap
        /// advances the active tutorial panel instead.
        /// </summary>
        private bool _isGameReadyToStart;
        private float _scaleFactorDefault;
        private float _scaleFactorChinese = 0.5f;

        /// <summary>
        /// Armed when the enemy tutorial is dismissed, so that the next tap, rather than the
        /// dismissing one, starts the enemy jumping.
        /// </summary>
        private bool _startEnemyJumping;

        /// <summary>
        /// Relays the taps the tutorial accepts; it starts with an empty handler, so invoking it
        /// needs no null check.
        /// </summary>
        public event Action<InputType> InputEvent = (InputType inputType) => { };

        /// <summary>
        /// Taps left that flash a touch hint before the hinter closes; ShowTutorial and
        /// PrepareToHideTutorial reset it to 4.
        /// </summary>
        private int _touchHintsCount = 4;

        public bool IsDynamicTutorialShown { get; private set; }

        private GameplayManager _gameplayManager;

        public static TutorialManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void Init(GameplayManager gameplayManager)
        {
            _gameplayManager = gameplayManager;
            _uiManager = UIManager.Instance;
            _timer = GetComponent<PlexTimer>();
            _inputManager = InputManager.Instance;
            _heroController = HeroController.Instance;
            _enemyController = EnemyController.Instance;
            _tileCreator = _gameplayManager.TileCreator;

            _timer.Duration = TimeToWaitForStaticTutorial;

            // The path is searched under the UI manager's transform; if no child matches,
            // FindChild returns null and GetComponent fails here.
            _tutorialTapToPlay = _uiManager.transform.FindChild("Tutorials/TextHint").GetComponent<UnityEngine.UI.Text>();
            _scaleFactorDefault = _tutorialTapToPlay.rectTransform.localScale.x;

            UpdateTexts();
        }

        public void UpdateTexts()
        {
            _tutorialTapToPlay.text = LanguageTexts.TutorialTexts.TapToPlay;
        }

        private void OnTimerElapsed()
        {
            // After this unsubscribe, later firings of the timer no longer reach this handler
            // until ShowStaticTutorial attaches it again.
            _timer.TimerElapsedEvent -= OnTimerElapsed;
            _uiManager.StaticTutorial.Show();
            var anim = _uiManager.StaticTutorial.transform.FindChild("TutStaticRight/TapCircle/Finger")
                .GetComponent<Animator>();
            anim.enabled = false;  
            StartCoroutine(EnableAnim(anim));
            _uiManager.StaticTutorial.Activate();
            _uiManager.TutorialHint.SetActive(false);
            _uiManager.StaticTutorial.BroadcastMessage("FadeIn", false, SendMessageOptions.DontRequireReceiver);


        }

        private void ShowStart()
        {
            _uiManager.TutorialStart.gameObject.SetActive(true);
            var canvasGroup = _uiManager.TutorialStart.gameObject.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0f;
            canvasGroup.DOFade(1f, 0.4f);

            var anim = _uiManager.TutorialStart.transform.FindChild("TutStaticRight/TapCircle/Finger")
                .GetComponent<Animator>();
            anim.enabled = false;  
            _gameplayManager.StartCoroutine(EnableAnim(anim));
        }

        /// <summary>
        /// Waits 0.4 seconds, the same length as the panel fades used alongside it, then re-enables
        /// the animator.
        /// </summary>
        private IEnumerator EnableAnim(Animator anim)
        {
            yield return new WaitForSeconds(0.4f);
            anim.enabled =true;
        }

        public void HideEnemyTutorial(bool withAnim = true)
        {
            if (withAnim)
            {
                var cg = _uiManager.TutorialEnemy.gameObject.GetComponent<CanvasGroup>();
                // With animation the panel fades over 0.4 seconds and is deactivated only when the
                // fade completes; without animation it is deactivated at once.
                cg.DOFade(0f, 0.4f)
                    .OnComplete(() =>
                                {
                    _uiManager.TutorialEnemy.gameObject.SetActive(false);
                });
            }
            else
            {
                _uiManager.TutorialEnemy.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Records the enemy as presented, dims the screen, and after the dimming places an arrow
        /// over the enemy with a caption above it. Taps are attached to OnInput one second after
        /// the caption starts to fade in.
        /// </summary>
        public IEnumerator ShowEnemyTutorial(Vector2 enemyPosition)
        {
            GameplayManager.Instance.isEnemyPresented = true;
            PlayerPrefsUtils.SetIsEnemyPresented(true);

            _isGameReadyToStart = true;
            _heroController.hero.MoveHeroUnderBlocker();
            _uiManager.ScoreUI.Hide();

            GameManager.Instance.SwitchInputToTutorial();

            var arrow = Util.GetChild(_uiManager.TutorialEnemy.gameObject, "Arrows/Movables/ArrowLeft").transform;
            var text = Util.GetChild(_uiManager.TutorialEnemy.gameObject, "TxtStart").transform;
            var arrowImage = arrow.GetComponent<UnityEngine.UI.Image>();
            // The arrow and the caption start fully transparent so they can fade in once they are
            // placed.
            arrowImage.color = new Color(1f, 1f, 1f, 0f);
            var textText = text.GetComponent<UnityEngine.UI.Text>();
            textText.color = new Color(1f, 1f, 1f, 0f);
            var enemyBoundHeight = EnemyController.Instance.enemy.view.bounds.size.y;

            _uiManager.TutorialEnemy.gameObject.SetActive(true);
            var canvasGroup = _uiManager.TutorialEnemy.gameObject.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 1f;

            var blocker = Util.GetChild<UnityEngine.UI.Image>(_uiManager.TutorialObstacles.gameObject, "Blocker");

            blocker.color = new Color(0f, 0f, 0f, 0f);
            blocker.DOFade(0.5882353f, 0.4f); // 150

            // The 0.45 second wait outlasts the 0.4 second blocker fade, so the arrow appears
            // after the screen is dimmed.
            yield return new WaitForSeconds(0.45f);

            // Both offsets scale with the enemy's height. For an enemy at y 2 with height 0.5, the
            // arrow sits at 2.7 and the caption at 2.7 + 1.25 = 3.95.
            arrow.position = new Vector2(enemyPosition.x, enemyPosition.y + (enemyBoundHeight * 1.4f));
            text.position = new Vector3(text.position.x, arrow.position.y + enemyBoundHeight * 2.5f, text.position.z);
            text.GetComponent<UnityEngine.UI.Text>().text = LanguageTexts.TutorialTexts.Tutorial_EnemyText;
            arrowImage.DOFade(1f, 0.4f);
            textText.DOColor(new Color(1f, 1f, 1f, 1f), 0.4f);

            waitingForEnemy = false;
            // Runs on the gameplay manager, so the delayed subscription still happens if this
            // object is deactivated.
            _gameplayManager.StartCoroutine(DelayedEnableInput(1));
        }

        private IEnumerator DelayedEnableInput(float delay)
        {
            yield return new WaitForSeconds(delay);
            _inputManager.InputEvent += OnInput;
        }

        private IEnumerator DelayedHideObstacleTutorial(float delay)
        {
            yield return new WaitForSeconds(delay);
            _uiManager.TutorialObstacles.gameObject.SetActive(false);
            _isGameReadyToStart = true;
            _inputManager.InputEvent += OnInput;
        }

    
        public void HideStaticTutorial()
        {
            _timer.TimerElapsedEvent -= OnTimerElapsed;
            _timer.StopTimer();
            _uiManager.StaticTutorial.BroadcastMessage("FadeOut", true, SendMessageOptions.DontRequireReceiver);
            _uiManager.StaticTutorial.Deactivate();

            // On iPads the camera shift becomes -1 and on other devices 0; the dynamic tutorial
            // uses -2 while it is shown.
            if(SystemInfo.deviceModel.Contains("iPad")){
                _gameplayManager.CameraShfit=-1;
            }else{
            _gameplayManager.CameraShfit = 0;
            }


        }

        /// <summary>
        /// The handler is detached in OnTimerElapsed and HideStaticTutorial and attached again here,
        /// so the static tutorial appears at most once per run.
        /// </summary>
        public void ShowStaticTutorial()
        {
            // Removing first keeps at most one subscription when this is called again before the
            // timer fires.
            _timer.TimerElapsedEvent -= OnTimerElapsed;
            _timer.TimerElapsedEvent += OnTimerElapsed;
            _timer.StartTimer();
        }

        public void ShowTutorial() {
            // Each tutorial run starts from the first state: not ready, no enemy awaited, four hints.
            _isGameReadyToStart = false;
            waitingForEnemy = false;
            _touchHintsCount = 4;

            // Each correct tap removes the head of this list; the run ends on the tap that matches
            // the last remaining entry.
            _expectedInputSequence = new List<InputType>();
            _expectedInputSequence.Add(InputType.Right);
            _expectedInputSequence.Add(InputType.Left);
            _expectedInputSequence.Add(InputType.Right);
            _expectedInputSequence.Add(InputType.Left);

            obstacleTutorialIsShown = true;
            IsDynamicTutorialShown = true;

            TileCreator.Instance.ChangeTileOrderInLayerToZero();

            EnemyInvisibilitySchedule.GetIsEnemyInvisible();
            _gameplayManager.DontShowEnemyInStart(EnemyInvisibilitySchedule.EnemyHiddenStepsCount);

            _heroCurrentRow = _heroController.hero.Row;
            _heroCurrentCol = _heroController.hero.Col;

            // The tile creator is pulled to z -1.9 during the tutorial; HideTutorial and the final
            // teardown in OnInput restore the origin.
            _tileCreator.transform.localPosition = new Vector3(0f, 0f, -1.9f);

            // SD devices load the tutorial tile prefabs from the sd folder and all other devices
            // from hd.
            var path = MainLevelProvider.IsSDDevice() ? "sd/" : "hd/";
            _tutorialTileLeft = Instantiate(Resources.Load("Tiles/"+path+"TutorialTileLeft")) as GameObject;
            _tutorialTileLeft.transform.parent = _tileCreator.transform;
            _tutorialTileRight = Instantiate(Resources.Load("Tiles/"+path+"TutorialTileRight")) as GameObject;
            _tutorialTileRight.transform.parent = _tileCreator.transform;

            // Removing before adding keeps a single subscription when ShowTutorial runs again.
            _inputManager.InputEvent -= OnInput;
            _inputManager.InputEvent += OnInput;

            _gameplayManager.CameraShfit = -2;
            _gameplayManager.MoveCamera();
            _uiManager.DynamicTutorial.Show(() =>
                                            {
                _uiManager.DynamicTutorial.ResetParts();
            });

            ShowTutorialParts();
        }

        /// <summary>
        /// Ends the tutorial with a run that ends during it: taps no longer reach it, its panels and
        /// tiles go and the tile creator is back in place.
        /// </summary>
        public void HideTutorial()
        {
            // Deactivates six tutorial panels without a fade; unlike PrepareToHideTutorial, this
            // raises no TutorialFinishedEvent.
            foreach (var panel in new[] { _uiManager.DynamicTutorial.transform, _uiManager.TutorialObstacles, _uiManager.TutorialStart, _uiManager.TutorialTouchHinter, _uiManager.TutorialEnemy, _uiManager.TutorialBonus })
            {
                panel.gameObject.SetActive(false);
            }
            _inputManager.InputEvent -= OnInput;
            Destroy(_tutorialTileLeft);
            Destroy(_tutorialTileRight);
            _tileCreator.transform.localPosition = Vector3.zero;
            IsDynamicTutorialShown = false;
        }

        public void ResetShownCount()
        {
            // With the key gone, GetInt falls back to 0, so IsTutorialTurnToShow is true again.
            PlayerPrefs.DeleteKey(TutorialShowCountKey);
        }

        public void ShowBonusTutorial()
        {
            // Setting ready mode first sends the next tap into the ready-mode checks, where an
            // active bonus panel fades out and ends the tutorial without showing the score UI.
            _isGameReadyToStart = true;
            _uiManager.TutorialBonus.gameObject.SetActive(true);

            var txt = Util.GetChild<UnityEngine.UI.Text>(_uiManager.TutorialBonus.gameObject, "TxtStart");
            txt.text = LanguageTexts.TutorialTexts.Tutorial_BonusLevelText;
            var canvasGroup = _uiManager.TutorialBonus.gameObject.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0f;

            canvasGroup.DOFade(1f, 0.4f);

            GameManager.Instance.SwitchInputToTutorial();
            _inputManager.InputEvent += OnInput;
        }

        private static void SaveShownCount()
        {
            // Reads, increments and stores the count: the first completion turns 0 into 1, after
            // which IsTutorialTurnToShow returns false.
            var showCount = PlayerPrefs.GetInt(TutorialShowCountKey, 0);
            showCount++;
            PlayerPrefs.SetInt(TutorialShowCountKey, showCount);
        }
    
        IEnumerator EnableAnim(float delay,Animator anim){
        yield return new WaitForSeconds (delay);
            anim.enabled =true;
        }

        /// <summary>
        /// Handles every tap while subscribed. Before the sequence is done, a tap that matches the
        /// head is relayed and consumed, and any other tap is ignored. After the sequence, each tap
        /// goes through the panel checks below in order, and most of them return after acting.
        /// </summary>
        private void OnInput(InputType inputType)
        {

            if (_isGameReadyToStart) {
                // The tap that closes the start panel also opens the touch hinter and, in the next
                // check, counts as the first hint.
                if (_uiManager.TutorialStart.gameObject.activeSelf) {
                    _uiManager.TutorialStart.gameObject.SetActive(false);
                    _uiManager.TutorialTouchHinter.gameObject.SetActive(true);
                }

                if (_uiManager.TutorialTouchHinter.gameObject.activeSelf) {
                    InputEvent.Invoke(inputType);
                    // With the count at 4, taps one to four flash a hint and return; the fifth tap
                    // closes the hinter and falls through.
                    if (_touchHintsCount>0)
                    {

                        if (inputType == InputType.Left)
                        {
                            var seq = DOTween.Sequence();
                            // The other side is cleared first; this side then fades up to the
                            // theme's limit and back to 0, taking 0.15 seconds each way.
                            _uiManager.TutorialTouchHinterViewRight.color = new Color(1f, 1f, 1f, 0f);
                            seq.Append(_uiManager.TutorialTouchHinterViewLeft.DOFade(ThemeManager.Instance.GetTutorialFadeLimit(), 0.15f));
                            seq.Append(_uiManager.TutorialTouchHinterViewLeft.DOFade(0, 0.15f));
                        }
                        else
                        {
                            var seq = DOTween.Sequence();
                            _uiManager.TutorialTouchHinterViewLeft.color = new Color(1f, 1f, 1f, 0f);
                            seq.Append(_uiManager.TutorialTouchHinterViewRight.DOFade(ThemeManager.Instance.GetTutorialFadeLimit(), 0.15f));
                            seq.Append(_uiManager.TutorialTouchHinterViewRight.DOFade(0, 0.15f));
                        }
                        _touchHintsCount--;
                        return;
                    }
                    else
                    {
                        _uiManager.TutorialTouchHinter.gameObject.SetActive(false);
                        // There is no return here, so this tap continues through the checks below to
                        // the final teardown, which hides the tutorial.
                    }
                }
              
                if (_uiManager.TutorialBonus.gameObject.activeSelf) {
                    var canvasGroup = _uiManager.TutorialBonus.gameObject.GetComponent<CanvasGroup>();
                    canvasGroup.DOFade(0f, 0.3f)
                        .OnComplete(() =>
                                    {
                        _uiManager.TutorialBonus.gameObject.SetActive(false);
                    });
                    InputEvent.Invoke(inputType);
                    // Passing false keeps the score UI hidden for the bonus run.
                    PrepareToHideTutorial(false);
                    return;
                }
                
                if (_uiManager.TutorialObstacles.gameObject.activeSelf) {
                    HideObstacleTutorial();
                    _uiManager.TutorialObstacles.gameObject.SetActive(false);
                    _gameplayManager.MoveObstaclesUnderBlocker();

                    GameplayManager.Instance.ShowBufferedObstaclesBottonsAfterTutorial();
                    ShowStart();
                    return;
                }
                
                if (_uiManager.TutorialEnemy.gameObject.activeSelf) {
                    HideEnemyTutorial();
                
                    _heroController.hero.MoveHeroOverBlocker();
                
                    _uiManager.ScoreUI.Show();

                    // Arming this defers the jump start to the next tap, which the check below
                    // handles.
                    _startEnemyJumping = true;

                    return;
                }

                if (_startEnemyJumping)
                {
                    _startEnemyJumping = false;
                    EnemyController.Instance.enemy.ForceStartJumping();
                    InputEvent.Invoke(inputType);
                    PrepareToHideTutorial();
                    return;
                }


                // Reached only when no panel and no pending jump applies; it ends the tutorial and
                // restores the camera and the tiles.
                _uiManager.ScoreUI.Show();
            

                waitingForEnemy = true;
                _uiManager.TutorialObstacles.gameObject.SetActive(false);
                obstacleTutorialIsShown = false;
            

                _gameplayManager.MoveObstaclesUnderBlocker();
                PrepareToHideTutorial();

            
                _tileCreator.transform.localPosition = Vector3.zero;
                if(SystemInfo.deviceModel.Contains("iPad")){
                    _gameplayManager.CameraShfit=-1;
                }else{
                    _gameplayManager.CameraShfit = 0;
                }

                _gameplayManager.MoveCamera();

                IsDynamicTutorialShown = false;

                // Deactivating this object also stops the coroutines started on it; the ones that
                // must outlive it run on the gameplay manager.
                gameObject.SetActive(false);
                return;
            }

            // Only the head is checked, so taps must come in order, and a wrong tap changes
            // nothing.
            var sequenceInput = _expectedInputSequence[0];
        
            if (sequenceInput == inputType) {
                InputEvent.Invoke(inputType);
                // The last entry is kept rather than removed; the switch to ready mode below stops
                // this branch from being reached again.
                if (_expectedInputSequence.Count == 1) {
                    if (!_isGameReadyToStart) {
                        Destroy(_tutorialTileRight);
                        Destroy(_tutorialTileLeft);
                        _uiManager.DynamicTutorial.Hide(()=>{
                            _uiManager.DynamicTutorial.gameObject.SetActive(false);
                        });
                  
                        var skinPair = SkinManager.Instance.CurrentSkinPair;
                        var skinItem = SkinItems.Instance.GetSkinItemById(skinPair.heroSkinId);

                        var heroName = skinItem.SkinName.ToUpper();
                        var runMessage = LanguageTexts.TutorialTexts.RunMessage;
                        var text = string.Format(runMessage, heroName);
                        var anim = _uiManager.TutorialStart.transform.FindChild("TutStaticRight/TapCircle/Finger")
                            .GetComponent<Animator>();
                        anim.enabled = false;  
                        StartCoroutine(EnableAnim(0.4f,anim));

                        StartCoroutine(ShowObstacleTutorial());
                        _isGameReadyToStart = true;
                        // OnInput is detached now and reattached one second later, so taps in that
                        // second cannot dismiss the obstacle panel while it fades in.
                        _inputManager.InputEvent -= OnInput;
                        _gameplayManager.StartCoroutine(DelayedEnableInput(1));
                        SaveShownCount();

                    }
                } else {
                    // Remove drops the first equal entry, which is the head just matched. For
                    // example, a Right tap on Right, Left, Right, Left leaves Left, Right, Left.
                    _expectedInputSequence.Remove(sequenceInput);
                    if (_expectedInputSequence.Count > 0) {
                        ShowTutorialParts();
                    }
                }
            }
        }

        private void HideObstacleTutorial()
        {
            var canvasGroup = _uiManager.TutorialObstacles.gameObject.GetComponent<CanvasGroup>();
            canvasGroup.DOFade(0, 0.4f)
                .OnComplete(() =>
                            {
                _uiManager.TutorialObstacles.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Lifts the obstacles over the blocker and shows the panel with its caption and arrows
        /// hidden. It then dims the screen over 0.4 seconds and, after 0.6 seconds, fades the
        /// caption and arrows in.
        /// </summary>
        private IEnumerator ShowObstacleTutorial()
        {
            _gameplayManager.MoveObstaclesOverTheBlocker();

            var arrows = Util.GetChild<CanvasGroup>(_uiManager.TutorialObstacles.gameObject, "Arrows");
            arrows.alpha = 0;
            var text = Util.GetChild<UnityEngine.UI.Text>(arrows.gameObject, "Txt");
            text.text = LanguageTexts.TutorialTexts.Tutorial_ObstaclesText;
            var canvasGroup = _uiManager.TutorialObstacles.gameObject.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 1f;
            text.color = new Color(1f, 1f, 1f, 0f);
            if(SystemInfo.deviceModel.Contains("iPad")){
                RectTransform arrowsRect = arrows.GetComponent<RectTransform>();
                arrowsRect.anchoredPosition=new Vector2(0,40);
            }
            _uiManager.TutorialObstacles.gameObject.SetActive(true);

            var blocker = Util.GetChild<UnityEngine.UI.Image>(_uiManager.TutorialObstacles.gameObject, "Blocker");

            blocker.color = new Color(0f, 0f, 0f, 0f);
            blocker.DOFade(0.5882353f, 0.4f); // 150

            yield return new WaitForSeconds(0.6f);

            text.DOColor(new Color(1f, 1f, 1f, 1f), 0.4f);
            arrows.DOFade(1f, 0.4f);
        }

        /// <summary>
        /// Ends a tutorial run: the hint count returns to 4 for the next run, OnInput stops
        /// receiving taps, and TutorialFinishedEvent is raised before the score UI is optionally
        /// shown.
        /// </summary>
        private void PrepareToHideTutorial(bool shouldShowScoreUI = true)
        {   
            _touchHintsCount = 4;
            _inputManager.InputEvent -= OnInput;
            TutorialFinishedEvent();

            if (shouldShowScoreUI) {
                _uiManager.ScoreUI.Show();
            }
        }

        private void ShowTutorialParts()
        {
            // Only the tile for the head is active. Traced from hero row 5, column 3 through
            // Right, Left, Right, Left, the tiles land at (6,4), (7,3), (8,4) and (9,3).
            var isLeft = _expectedInputSequence[0] == InputType.Left;
            _tutorialTileLeft.gameObject.SetActive(isLeft);
            _tutorialTileRight.gameObject.SetActive(!isLeft);

            _uiManager.DynamicTutorial.ShowPartes(isLeft);
            
            if (isLeft) {
                // Pre-increment updates the stored position before it is used, so each call
                // advances one step.
                _tutorialTileLeft.transform.localPosition = 
                    BoardCreator.GetTilePositionByRowCol(++_heroCurrentRow, --_heroCurrentCol);
            } else {
                _tutorialTileRight.transform.localPosition = 
                    BoardCreator.GetTilePositionByRowCol(++_heroCurrentRow, ++_heroCurrentCol);
            }
        }

        public bool IsTutorialTurnToShow()
        {
            return PlayerPrefs.GetInt(TutorialShowCountKey, 0) < TutorialCountToShow;
        }
    }
}
