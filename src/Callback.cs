/// <summary>
/// Refers to any method that takes no parameters and returns nothing.
/// </summary>
public delegate void Callback();
