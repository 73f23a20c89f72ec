/*
 * At Start, picks one song at random from songs and plays it on the attached AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class RandomMusic : MonoBehaviour
{
    public AudioClip[] songs;

    private AudioSource music;

    void Awake()
    {
        music = GetComponent<AudioSource>();
    }

    void Start()
    {
        music.clip = songs.Random();
        music.Play();
    }
}
