// Plain stand-in for EZ GUI's EZValueChangedDelegate (AnBSoft): called when a control's value changes.
public delegate void EZValueChangedDelegate(IUIObject obj);
