using UnityEngine;

/// <summary>
/// Implemented by objects that react when gaze enters, leaves or triggers.
/// </summary>
public interface IGvrGazeResponder
{
    /// Called when this object becomes the target of gaze.
    void OnGazeEnter();

    /// Called when this object is no longer the target of gaze.
    void OnGazeExit();

    /// Called when the viewer's trigger action is completed while gazing at this object.
    void OnGazeTrigger();
}
