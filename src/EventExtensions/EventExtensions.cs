/*
 * Adds Fire extension methods that call an EventDelegate of zero to three arguments only when it
 * is not null; callers must import the EventExtensions namespace.
 */
#region EVENT CALLBACK

namespace EventExtensions{

	/// =============================
	/// <summary>
	/// Event Extension for the EventCallback; Inject this extension before using the EventCallback to safely trigger it, also this extension is applicable for all EventCallback object. 
	/// </summary>
	public static class EventExtensions{

		/// <summary>
		/// Check EventDelegate for null before invoking
		/// </summary>
		public static void Fire(this EventDelegate eventDelegate){
			// Extension methods can be called on a null receiver, so someEvent.Fire() needs no
			// check at the call site. The delegate arrives as a parameter, so the reference that
			// is checked is the one invoked, even if the source field changes in between.
			if (eventDelegate != null) {
				eventDelegate();
			}
		}
	
		/// <summary>
		/// Check EventDelegate for null before invoking
		/// </summary>
		public static void Fire<T>(this EventDelegate<T> eventDelegate, T param){
			if (eventDelegate != null) {
				eventDelegate(param);
			}
		}
		
		/// <summary>
		/// Check EventDelegate for null before invoking
		/// </summary>
		public static void Fire<T,U>(this EventDelegate<T,U> eventDelegate, T param1, U param2){
			if (eventDelegate != null) {
				eventDelegate(param1, param2);
			}
		}

		/// <summary>
		/// Check EventDelegate for null before invoking
		/// </summary>
		public static void Fire<T,U,W>(this EventDelegate<T,U,W> eventDelegate, T param1, U param2, W param3){
			if (eventDelegate != null) {
				eventDelegate(param1, param2, param3);
			}
		}
	}
}

#endregion
