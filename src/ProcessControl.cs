/*
 * Holds a status value for a process-like control and pairs each state change with an event. Each
 * public action first sets the status, then raises its own event. No transition is checked, so any
 * action may follow any status, and Stop and Reset both return to Ready while raising different
 * events.
 */
using System;
using System.Windows.Forms;

namespace WinForm.Controls;

public class ProcessControl : UserControl
{
    public event EventHandler? Initialized;
    public event EventHandler? Paused;
    public event EventHandler? Resumed;
    public event EventHandler? Stopped;
    public event EventHandler? Started;
    public event EventHandler<string>? Warned;
    public event EventHandler<Exception>? Errored;
    public event EventHandler? Resetted;


    private ControlStatus _status = ControlStatus.Ready;

    public ProcessControl()
    {
    }

    // Raised once the control is created on its form, after callers have subscribed.
    protected override void OnCreateControl()
    {
        base.OnCreateControl();
        Initialized?.Invoke(this, EventArgs.Empty);
    }

    public virtual ControlStatus Status => _status;


    /// <summary>
    /// Sets the status without raising any event, so subscribers aren't told of changes made
    /// through it.
    /// </summary>
    public void ChangeStatus(ControlStatus status)
    {
        _status = status;
    }

    public virtual void Pause()
    {
        ChangeStatus(ControlStatus.Paused);
        Paused?.Invoke(this, EventArgs.Empty);
    }

    public virtual void Resume()
    {
        ChangeStatus(ControlStatus.Running);
        Resumed?.Invoke(this, EventArgs.Empty);
    }

    public virtual void Stop()
    {
        ChangeStatus(ControlStatus.Ready);
        Stopped?.Invoke(this, EventArgs.Empty);
    }

    public virtual void Start()
    {
        ChangeStatus(ControlStatus.Running);
        Started?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The exception handed to subscribers is only created here, never thrown, and its message
    /// starts with the control's Name.
    /// </summary>
    public virtual void SetError()
    {
        ChangeStatus(ControlStatus.Error);
        Errored?.Invoke(this, new Exception(Name + "发生错误"));
    }

    public virtual void SetWarning(string msg)
    {
        ChangeStatus(ControlStatus.Warning);
        Warned?.Invoke(this, msg);
    }

    public virtual void Reset()
    {
        ChangeStatus(ControlStatus.Ready);
        Resetted?.Invoke(this, EventArgs.Empty);
    }
}
