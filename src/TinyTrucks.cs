/*
 * Splash sequence that sets a black background, aims the camera at this object and shows each
 * material of images on its renderer in turn. For every image except the last it waits shift −
 * carShift seconds, which a new touch cuts short, then plays the cars particles and a sound,
 * starts smoke after smokeShift and waits carShift. The last image stays for shift − 1 seconds or
 * until a touch, after which the screen fades for one second and main_menu loads. Update raises
 * touch for any touch that began this frame, and Intro clears it before each wait.
 */
using UnityEngine;
using System.Collections;

public class TinyTrucks : MonoBehaviour
{
    public Camera myCamera;
    public Material[] images;
    public float shift = 2f;
    public float carShift = .6f;
    public float smokeShift = .2f;
    public ParticleSystem cars, smoke;
    public Sound sound = new Sound(AudioGroupID.Other);

    bool touch;
    Renderer rend;

    void Start()
    {
        myCamera.backgroundColor = Color.black;
        GameManager.CameraTarget = transform;
        GameManager.CameraScript.SetMode(CameraMode.Expose, Speed.UltraFast);
        rend = transform.renderer;
        StartCoroutine(Intro());
    }

    IEnumerator Intro()
    {
        // With the default values each image takes 1.4 s, then 0.2 s, then 0.6 s, so 2.2 s in all.
        for (int i = 0; i < images.Length - 1; i++)
        {
            float time = Time.time + shift - carShift;
            rend.material = images[i];
            touch = false;
            while (time > Time.time)
            {
                yield return null;
                if (touch) break;
            }

            cars.Play();
            sound.Play();
            yield return new WaitForSeconds(smokeShift);
            smoke.Play();
            yield return new WaitForSeconds(carShift);
        }
        rend.material = images[images.Length - 1];
        float time2 = Time.time + shift - 1;
        touch = false;
        while (time2 > Time.time)
        {
            yield return null;
            if (touch) break;
        }
        GameManager.CameraEffects.Fade.FadeOut(1.0f);
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("main_menu");
    }



    void Update()
    {
        foreach (Touch touch1 in Input.touches)
        {
            if (touch1.phase == TouchPhase.Began) touch = true;
        }
    }
}
