/* Stand-in for the native iOS player that Adapter_iOS reaches through DllImport("__Internal"): each entry
   point prints its call on one line, flushed at once. C# bools arrive as 4-byte ints. */
#include <stdio.h>

#define SAY(...) (printf("ios: " __VA_ARGS__), fflush(stdout))
#define BOOL(b) ((b) ? "true" : "false")

void VRPlayerInit(const char *go_name, const char *func_name) { SAY("VRPlayerInit(%s, %s)\n", go_name, func_name); }
void VRPlayerPrepareToPlay(void) { SAY("VRPlayerPrepareToPlay()\n"); }
void VRPlayerSwitchStream(const char *stream_name) { SAY("VRPlayerSwitchStream(%s)\n", stream_name); }
void VRPlayerReload(void) { SAY("VRPlayerReload()\n"); }
void VRPlayerShutdown(void) { SAY("VRPlayerShutdown()\n"); }
void VRPlayerBack(void) { SAY("VRPlayerBack()\n"); }
void VRPlayerPause(void) { SAY("VRPlayerPause()\n"); }
void VRPlayerPlus(void) { SAY("VRPlayerPlus()\n"); }
void VRPlayerMinus(void) { SAY("VRPlayerMinus()\n"); }
void VRPlayerSetVolume(float volume) { SAY("VRPlayerSetVolume(%g)\n", volume); }
void VRPlayerPlay(int number) { SAY("VRPlayerPlay(%d)\n", number); }
void VRPlayerPlayVideo(const char *path, int is_live, int is_3d, int wrapping_size) { SAY("VRPlayerPlayVideo(%s, %s, %s, %d)\n", path, BOOL(is_live), BOOL(is_3d), wrapping_size); }
void VRPlayerSwitchDefination(const char *defination) { SAY("VRPlayerSwitchDefination(%s)\n", defination); }
