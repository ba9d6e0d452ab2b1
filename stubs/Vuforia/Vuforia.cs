// Stand-in of the Vuforia SDK: only what the scripts call, plus ReportStatus, through which the
// tracker (here the example or a test) reports a target's new status.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED }

		Status status;
		List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		public string TrackableName;

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

		public void ReportStatus(Status newStatus)
		{
			Status previousStatus = status;
			status = newStatus;
			foreach (ITrackableEventHandler handler in handlers)
				handler.OnTrackableStateChanged(previousStatus, newStatus);
		}
	}
}
