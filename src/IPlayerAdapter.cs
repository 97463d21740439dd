/*
 * Declares what a player implementation must expose: Init, Start, Reload and Shutdown, Play with a
 * URL and live and 3D flags, pausing, volume, and switching streams by name.
 */
using UnityEngine;

public interface IPlayerAdapter
{

	void Init ();
	void Start ();
	void Reload ();

    void Shutdown();

	void Back();
	void Pause();
	void Plus ();
	void Minus ();
	void SetVolumeLevel (int level);
	void ReloadPlay (int n);
    void Update();
    void switchStreamWithName(string streamName);
    void SwitchDefination(string defination);

    void Play (string url, bool isLive, bool is3D, int wrappingSize);
}
