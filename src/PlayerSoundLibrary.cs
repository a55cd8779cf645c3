/// <summary>
/// Holds inspector-assigned audio clip arrays grouped by hero action, such as death, attack, jump
/// and revive voices and hit-confirm sounds.
/// </summary>
public class PlayerSoundLibrary : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] voiceDeath;

	public UnityEngine.AudioClip[] voiceAttack;

	public UnityEngine.AudioClip[] voiceSlash;

	public UnityEngine.AudioClip[] voiceDodge;

	public UnityEngine.AudioClip[] voiceJump;

	public UnityEngine.AudioClip[] voiceSlide;

	public UnityEngine.AudioClip[] voiceTurnCorner;

	public UnityEngine.AudioClip[] voiceThrowShuriken;

	public UnityEngine.AudioClip[] voiceRevive;

	public UnityEngine.AudioClip[] hitConfirm;
}
