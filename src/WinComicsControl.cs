/*
 * Chains comic panels. Each panel's Animator links to the next, which PlayNextFkn starts by
 * setting its "Go" bool. The last panel calls PlayerScript.WinItemScreen.
 */
using UnityEngine;

public class WinComicsControl : MonoBehaviour
{
    public WinComicsControl Next;
    public bool First;

    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void PauseFkn()
    {
    }

    public void PlayFkn()
    {
        // Resumes the animator at normal speed.
        anim.speed = 1;
    }

    public void PlayNextFkn()
    {
        if (Next != null)
        {
            Next.GetComponent<Animator>().SetBool("Go", true);
        }
        else
        {
            EndComics();
        }
    }

    public void EndComics()
    {
        FindObjectOfType<PlayerScript>().WinItemScreen();
    }

}
