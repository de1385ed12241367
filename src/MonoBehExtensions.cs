/*
 * Lets Invoke, InvokeRepeating and name-based coroutine calls take delegates instead of
 * method-name strings, and adds cancel-then-restart helpers. Each delegate is reduced to its
 * method name, which Unity then looks up on the behaviour the call is made on.
 */
using System.Collections;
using UnityEngine;

public static class MonoBehExtensions
{
	public delegate void Task();
	public delegate IEnumerator CoroutineTask();

	public static void Invoke(this MonoBehaviour monoBeh, Task task, float newTime)
	{
		// Only the name is passed, so the delegate must point to a method declared on monoBeh
		// itself; an anonymous method or another object's method will not be found.
		monoBeh.Invoke(task.Method.Name, newTime);
	}

	public static void Reinvoke(this MonoBehaviour monoBeh, Task task, float newTime)
	{
		string funcName = task.Method.Name;
		// Cancelling first leaves only the new call pending, instead of adding a second one.
		monoBeh.CancelInvoke(funcName);
		monoBeh.Invoke(funcName, newTime);
	}

	public static void Reinvoke(this MonoBehaviour monoBeh, string funcName, float newTime)
	{
		monoBeh.CancelInvoke(funcName);
		monoBeh.Invoke(funcName, newTime);
	}

	public static void CancelInvoke(this MonoBehaviour monoBeh, Task task)
	{
		monoBeh.CancelInvoke(task.Method.Name);
	}

	public static void InvokeRepeating(this MonoBehaviour monoBeh, Task task, float delay, float rate)
	{
		monoBeh.InvokeRepeating(task.Method.Name, delay, rate);
	}

	public static void ReinvokeRepeating(this MonoBehaviour monoBeh, Task task, float delay, float rate)
	{
		string funcName = task.Method.Name;
		monoBeh.CancelInvoke(funcName);
		monoBeh.InvokeRepeating(funcName, delay, rate);
	}

	public static void StartCoroutine(this MonoBehaviour monoBeh, CoroutineTask task)
	{
		// The coroutine is started by name, which lets the name-based StopCoroutine below stop it.
		monoBeh.StartCoroutine(task.Method.Name);
	}

	public static void StopCoroutine(this MonoBehaviour monoBeh, CoroutineTask task)
	{
		monoBeh.StopCoroutine(task.Method.Name);
	}

	public static void StopCoroutineSafe(this MonoBehaviour dispatcher, IEnumerator routine)
	{
		if(routine != null)
		{
			dispatcher.StopCoroutine(routine);
		}
	}

	public static void RestartCoroutine(this MonoBehaviour monoBeh, string coroName)
	{
		monoBeh.StopCoroutine(coroName);
		monoBeh.StartCoroutine(coroName);
	}

	public static void RestartCoroutine(this MonoBehaviour monoBeh, CoroutineTask task)
	{
		monoBeh.StopCoroutine(task.Method.Name);
		monoBeh.StartCoroutine(task.Method.Name);
	}
}
