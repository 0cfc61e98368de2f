/*
 * Popup component that starts inactive. On Show or Hide it either sets a Show or Hide trigger on
 * an attached Animator or, with no Animator, raises ShowEnd or HideEnd at once. Hide stores the
 * ExitCode before anything else, so HideEnd listeners can read it.
 */
using UnityEngine;

public class Popup : MonoBehaviour
{
    [SerializeField]
    private bool _isModal = true;

    public bool IsModal
    {
        get
        {
            return _isModal;
        }
    }

    /// <summary>
    /// Empty default handlers let the dispatch methods raise these events without null checks.
    /// </summary>
    public event System.Action ShowEnd = () => { return; };

    public event System.Action<Popup> HideEnd = (a) => { return ; };

    private Animator _animator;

    public ExitCode ExitCode { get; private set; }

    void Awake()
    {
        _animator = GetComponent<Animator>();

        ExitCode = ExitCode.Close;

        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);

        if (_animator)
        {
            _animator.SetTrigger("Show");
        }
        else
        {
            DispatchShowEnd();
        }
    }

    public void Hide(ExitCode exitCode)
    {
        ExitCode = exitCode;
        
        if (_animator)
        {
            _animator.SetTrigger("Hide");
        }
        else
        {
            DispatchHideEnd();
        }
    }

    private void DispatchShowEnd()
    {
        ShowEnd();
    }

    private void DispatchHideEnd()
    {
        HideEnd(this);
        // Deactivation comes after HideEnd, so listeners still see the popup active.
        gameObject.SetActive(false);
    }
}
