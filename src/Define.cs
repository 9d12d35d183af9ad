/// <summary>
/// 空事件
/// </summary>
public delegate void EVENT_VOID ();
/// <summary>
/// 进度事件
/// </summary>
public delegate void EVENT_PROGRESS_FUNC (int p1, int p2, string e);
/// <summary>
/// 带参数的事件
/// </summary>
public delegate void EVENT_ELEMENT (object e);
