/*
 * Shows or hides the content under a Vuforia target as tracking comes and goes, and plays a word
 * clip for it. Start registers the component with the TrackableBehaviour on the same object, which
 * then calls OnTrackableStateChanged. That method routes detected, tracked and extended-tracked
 * states to OnTrackingFound and every other state to OnTrackingLost. Found enables child renderers
 * and colliders, spawns one copy of the Environment prefab as a child and plays a clip named after
 * this object; lost disables them, destroys the copy and stops the audio.
 */
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        public AudioSource aud;
        /// <summary>
        /// model is the prefab loaded in Start. obj holds the live copy, or a destroyed one that
        /// Unity's bool check treats as absent.
        /// </summary>
        GameObject model;
        GameObject obj;
        #region PRIVATE_MEMBER_VARIABLES
        
        private TrackableBehaviour mTrackableBehaviour;
        
        #endregion // PRIVATE_MEMBER_VARIABLES



        #region UNTIY_MONOBEHAVIOUR_METHODS
        
        void Start()
        {
            // Loaded once here and instantiated on a find when no copy is shown.
            model = Resources.Load<GameObject>("Environment");
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Without a TrackableBehaviour on this object, no state changes arrive and nothing is
            // ever shown or played.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        #endregion // UNTIY_MONOBEHAVIOUR_METHODS
        
     
        
        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else 
            {
                OnTrackingLost();
            }
        }

        #endregion // PUBLIC_METHODS
        
        
        
        #region PRIVATE_METHODS
        
        private void OnTrackingFound()
        {

            // Passing true includes inactive children. The arrays are gathered before the prefab
            // copy is made, so the copy's own renderers keep whatever state the prefab gave them.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = true;
            
            // Enable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = true;
            
            if (!obj)
                obj=Instantiate(model, transform);
            // The path is built from the GameObject name: an object named Cat loads the clip Cat1
            // from this folder. The clip is assigned even while audio is already playing.
            aud.clip = Resources.Load<AudioClip>("AR_audio/US flashcard wordlist+sentences/" + transform.name + "1");
            if (!aud.isPlaying)
            {
                aud.Play();
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }


        private void OnTrackingLost()
        {
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

            // Disable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = false;
            
            // Disable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = false;
            // Once destroyed, obj tests false, so the next find makes a fresh copy.
            Destroy(obj);
            if (aud.isPlaying)
            {
                aud.Stop();
            }
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }

        #endregion // PRIVATE_METHODS
    }
}
