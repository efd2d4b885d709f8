/*
 * Chest that, when the car body or a wheel enters it, hides itself, grants one power-up drawn
 * uniformly from those its four flags enable, and reappears after five seconds. Start counts the
 * enabled flags, and StartLottery maps a random index in [0, count) onto them in the fixed order
 * nitro, jump, fly, jetPack. LoadOnCheckpoint cancels a pending reappearance and shows the chest
 * at once.
 */
using UnityEngine;
using System.Collections;

public class PowerUpChest : MonoBehaviour
{ 
    public bool nitro;
    public bool jump;
    public bool fly;
    public bool jetPack;
    int count;
    public Sound sound = new Sound(AudioGroupID.Pickup);

    void Start()
    {
        if (nitro == true)
            count++;
        if (jump == true)
            count++;
        if(fly == true)
            count++;
        if (jetPack == true)
            count++;
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player") ||col.CompareTag("Wheel"))
        {   
            // Started by name so that LoadOnCheckpoint can stop it with StopCoroutine(string).
            StartCoroutine("StartLottery");
            sound.Play();
        }
    }

    IEnumerator StartLottery()
    {
        // These run before the first yield, so the collider is already off and a second contact
        // cannot start another draw.
        renderer.enabled = false;
        collider.enabled = false;
        // Integer Range excludes the maximum: with jump and fly set, count is 2, so 0 gives JUMP
        // and 1 gives FLY. With no flag set, Range(0, 0) returns 0, no branch matches and nothing
        // is granted.
        int power = UnityEngine.Random.Range(0, count);
        int powerNr = 0;
        if (nitro == true)
        {
            if (power == powerNr)
                GameManager.Gameplay.SetPowerUp(PowerUp.NITRO);
            powerNr++;
        }
        if (jump == true)
        {
            if (power == powerNr)
                GameManager.Gameplay.SetPowerUp(PowerUp.JUMP);
            powerNr++;
        }
        if (fly == true)
        {
            if (power == powerNr)
                GameManager.Gameplay.SetPowerUp(PowerUp.FLY);
            powerNr++;
        }
        if(jetPack == true)
        {
            if (power == powerNr)
                GameManager.Gameplay.SetPowerUp(PowerUp.JETPACK);
            powerNr++;
        }

        yield return new WaitForSeconds(5);
        renderer.enabled = true;
        collider.enabled = true;

    }

    void LoadOnCheckpoint()
    {
        StopCoroutine("StartLottery");
        renderer.enabled = true;
        collider.enabled = true;
    }
}
