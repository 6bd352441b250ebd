/*
 * Scene controller base with empty virtual Init, Process, Release and OnEsc hooks that subclasses
 * override.
 */
using UnityEngine;

public class BaseController : MonoBehaviour
{
	public GameObject self;

	#region Public method
	public virtual void Init()
	{

	}
	public virtual void Process()
	{

	}
	public virtual void Release()
	{

	}

	public virtual void OnEsc()
	{

	}

	#endregion
}
