/*
 * The delegates behind the project's events, taking zero to three arguments; EventExtensions.Fire
 * raises them safely.
 */
namespace EventExtensions{

	public delegate void EventDelegate();

	public delegate void EventDelegate<T>(T param);

	public delegate void EventDelegate<T,U>(T param1, U param2);

	public delegate void EventDelegate<T,U,W>(T param1, U param2, W param3);
}
