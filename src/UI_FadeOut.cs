/*
 * Fade-out overlay that reuses MonoUIMenu's show, destroy and alpha-tween behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_FadeOut : MonoUIMenu
{
    
}
