/*
 * Guest-play button whose behaviour is all inherited unchanged from ButtonGoToScene.
 */
using UnityEngine;

public class ButtonPlayAsGuest : ButtonGoToScene {
}
