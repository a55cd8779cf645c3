/*
 * Gives each derived type one live instance: the first to Awake runs Initialize, persists across
 * scene loads and is stored. Later copies destroy their GameObject, and GetInstance falls back to
 * FindObjectOfType while no instance is stored.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	private static T m_Instance;

	protected abstract void Initialize ();

	protected Singleton () {}

	public static T GetInstance() {
		if( m_Instance == null ) {
			m_Instance = (T) FindObjectOfType(typeof(T));
		}
		
		return m_Instance;
	}
	
	public static T I {
		get {
			return GetInstance();
		}
	}

	private void Awake() {
		if( m_Instance != null && m_Instance != this ) {
			Destroy(gameObject);
			return;
		}
		
		Initialize();

		DontDestroyOnLoad(gameObject);
		m_Instance = (T) this;
	}
}
