// Plain stand-in for UniShare's OpenPlatformBase: a sign-in and sharing platform that never signs in (no network here).
using System;
using UnityEngine;

public abstract class OpenPlatformBase : MonoBehaviour
{
	// The platform's answer to Authorize and Share.
	public event Action<UniShare.ResponseResult> OnCallBack;

	protected abstract UniShare.PlatformType Platform { get; }

	// Never signed in here.
	public bool IsBinded
	{
		get { return false; }
	}

	// Sign-in cannot happen: the answer is a failure.
	public void Authorize()
	{
		Answer(UniShare.ReturnType.FAILED);
	}

	// Not signed in, so there is nothing to sign out of.
	public void Logout()
	{
	}

	// Nothing can be posted: the answer is a failure.
	public void Share(string text)
	{
		Answer(UniShare.ReturnType.FAILED);
	}

	private void Answer(UniShare.ReturnType returnType)
	{
		if (OnCallBack != null)
		{
			OnCallBack(new UniShare.ResponseResult(Platform, returnType));
		}
	}

	// The platform's object, made when first asked for; it is kept across scene loads.
	protected static T GetOrCreate<T>(ref T instance) where T : OpenPlatformBase
	{
		if (instance == null)
		{
			GameObject go = new GameObject(typeof(T).Name);
			DontDestroyOnLoad(go);
			instance = go.AddComponent<T>();
		}

		return instance;
	}
}
