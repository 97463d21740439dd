using UnityEngine;


/// Describes the state of a GVR connection with a device, such as a Daydream or Cardboard device.
public enum GvrConnectionState
{
  /// Not connected to a Daydream device.
  Disconnected = 0,

  /// Scanning for compatible Daydream controller devices.
  Scanning = 1,

  /// Connecting to a Daydream device.
  Connecting = 2,

  /// Connected to a Daydream device.
  Connected = 3,

  /// There was an error when scanning or connecting to a Daydream device.
  Error = 4,
}
