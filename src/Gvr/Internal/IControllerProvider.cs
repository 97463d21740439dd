/*
 * Declares pause and resume hooks plus ReadState, which receives a caller-supplied
 * ControllerState.
 */
using UnityEngine;

namespace Gvr.Internal
{
	internal interface IControllerProvider
	{
		void OnPause();
		void OnResume();
		void ReadState(ControllerState outState);
	}
}
