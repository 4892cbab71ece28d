// Stand-in for 2D Toolkit's animated sprite: named clips, one playing at a time; nothing drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dClip {
	public string name;
	// Seconds it plays; 0 loops until another clip is played.
	public float length;
}

public class tk2dAnimatedSprite : MonoBehaviour {
	public List<tk2dClip> clips = new List<tk2dClip>();
	tk2dClip playing;
	float startTime;

	public tk2dClip GetClipByName(string name) => clips.Find(c => c.name == name);

	public int GetClipIdByName(string name) => clips.FindIndex(c => c.name == name);

	public void Play(int id) {
		playing = clips[id];
		startTime = Time.time;
	}

	public bool IsPlaying(tk2dClip clip) => clip != null && clip == playing && (clip.length == 0 || Time.time < startTime + clip.length);
}
