/*
 * Turns a press of the primary mouse button on the model into an animation and a spoken sentence.
 * Each Update casts a ray from the main camera through the pointer, and the name of the collider
 * it hits picks an Animator trigger and a clip loaded from Resources. Per-part counters, kept
 * across frames, step through numbered clips so that repeat taps on the same part play the next
 * sentence before wrapping back to the first. Start must have found the Animator and AudioSource
 * before the first press, because Update uses both without checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchController : MonoBehaviour
{
    /// <summary>
    /// Filled by Physics.Raycast on each press and only read within the same Update.
    /// </summary>
    RaycastHit raycastHit;
    Animator lagoonAni;
    AudioSource aud;

    /// <summary>
    /// Tap counters, one per body part. Each holds how far that part is through its clip cycle
    /// since it last wrapped to 0. Mouth, Belly and Tail cycle through three clips, while Eye and
    /// Foot cycle through two.
    /// </summary>
    int mouthTime;
    int eyeTime;
    int bellyTime;
    int tailTime;
    int footTime;

    public ChameleonTransitionShaderController transition_shader;
    // Start is called before the first frame update
    void Start()
    {
        // Relies on the scene hierarchy: the Animator sits on the first child, and the AudioSource
        // on the first child of the second child of this object's grandparent. A different layout
        // yields a null or wrong component.
        lagoonAni = transform.GetChild(0).GetComponent<Animator>();
        aud = transform.parent.parent.GetChild(1).GetChild(0).GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // With no distance given, the ray is unbounded and reports the nearest collider.
            // Collider names are compared exactly, so renaming a part in the scene makes taps on
            // it do nothing.
            if (Physics.Raycast(ray, out raycastHit))
            {
                if (raycastHit.collider.name == "Mouth")
                {
                    // Worked cycle: taps one and two load mouth1 and mouth2, and tap three loads
                    // mouth3 and resets the counter to 0. Tap four then increments to 1 and loads
                    // mouth1 again.
                    mouthTime++;
                    lagoonAni.SetTrigger("8");
                    if (mouthTime == 1)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/mouth1");
                    }
                    else if (mouthTime == 2)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/mouth2");
                    }
                    else if (mouthTime == 3)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/mouth3");
                        mouthTime = 0;
                    }
                    // The clip is replaced on every tap, but Play is called only when the source
                    // is idle.
                    if (!aud.isPlaying)
                    {
                        aud.Play();
                    }
                }

                else if (raycastHit.collider.name == "Belly")
                {
                    bellyTime++;
                    // Belly, Tail and Foot all fire this same trigger, so they differ only in
                    // their clips.
                    lagoonAni.SetTrigger("18");
                    if (bellyTime == 1)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/belly1");
                    }
                    else if (bellyTime == 2)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/belly2");
                    }
                    else if (bellyTime == 3)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/belly3");
                        bellyTime = 0;
                    }
                    if (!aud.isPlaying)
                    {
                        aud.Play();
                    }
                }
                else if (raycastHit.collider.name == "Eye")
                {
                    eyeTime++;
                    lagoonAni.SetTrigger("5");
                    if (eyeTime == 1)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/eyes1");
                    }
                    else if (eyeTime == 2)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/eyes2");
                        // Eye cycles through two clips, so the reset happens on the second tap
                        // rather than the third.
                        eyeTime = 0;
                    }
                    if (!aud.isPlaying)
                    {
                        aud.Play();
                    }
                }
                else if (raycastHit.collider.name == "Tail")
                {
                    tailTime++;
                    lagoonAni.SetTrigger("18");
                    if (tailTime == 1)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/tail1");
                    }
                    else if (tailTime == 2)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/tail2");
                    }
                    else if (tailTime == 3)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/tail3");
                        tailTime = 0;
                    }
                    if (!aud.isPlaying)
                    {
                        aud.Play();
                    }
                }
                else if (raycastHit.collider.name == "Foot")
                {
                    footTime++;
                    lagoonAni.SetTrigger("18");
                    if (footTime == 1)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/feet1");
                    }
                    else if (footTime == 2)
                    {
                        aud.clip = (AudioClip)Resources.Load("AR_audio/US flashcard sentences/feet2");
                        footTime = 0;
                    }
                    if (!aud.isPlaying)
                    {
                        aud.Play();
                    }
                }
            }

        }
    }
}
