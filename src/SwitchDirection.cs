/// <summary>
/// Names one of two opposite directions; Positive is the default value.
/// </summary>
public enum SwitchDirection { Positive, Negative }
