/*
 * Keeps one audio object alive across scene loads and gives each configured Sound its own
 * AudioSource, copying clip, volume, pitch and loop in Awake. The public methods find a Sound by
 * exact name and act on its source, so they rely on Awake having run and on the name matching a
 * configured Sound.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance: the first to wake sets it and survives scene loads, while later
    /// ones destroy their own object.
    /// </summary>
    private static bool created = false;
    public Sound[] sounds;
    private void Awake() {
        if (!created) {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        } else {
            Destroy(this.gameObject);
        }
        
        foreach(Sound s in sounds){
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }
    public void Play(string name) {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Play();
    }
    public void PlayOnce(string name) {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        // Skips the call while this source is already playing, so repeated requests don't stack.
        if(s.source.isPlaying) {}
        else{
            s.source.PlayOneShot(s.clip);
        }
    }
    public void Stop(string name) {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.Stop();
    }
    public void ChangePitch(string name, float newPitch) {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.pitch = newPitch;
    }
    public void ChangeVolumen(string name, float newVolumen) {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        s.source.volume = newVolumen;
    }

}
