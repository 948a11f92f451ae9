/*
 * Holds one cached instance per type T in a static SingletonObject. Subclasses register through
 * the protected setter. Reading Instance before that searches the scene with FindObjectOfType,
 * caches the result and logs a warning in play mode.
 */
using UnityEngine;
using System;


public abstract class MonoBehaviourSingleton < T > : MonoBehaviour where T : class
{
	static SingletonObject < T > s_singleton_object = new SingletonObject < T >();
	public static T Instance { get { return s_singleton_object.Instance; } protected set { s_singleton_object.Instance = value; } }
}

public class SingletonObject < T > where T : class
{
	T m_instance = null;

	public T Instance 
	{
		get
		{
			if( ( object ) m_instance == null )
			{
				m_instance = GameObject.FindObjectOfType( typeof( T ) ) as T;
			
				if( Application.isPlaying )
				{
					string warning = "Unexpected Access of an Instance: " + typeof( T ).ToString();
					Debug.LogWarning( warning, m_instance as UnityEngine.Object );
				}
			}
			return m_instance;
		}
	
		set { m_instance = value; }
	}
}
