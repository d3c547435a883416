/*
 * Runs the scripted in-game tutorial as a step machine keyed by currentTutorialStep and
 * currentTutorialSubStep. init must run first, because it creates the mask, arrow, finger, mascots
 * and imagery that every step uses. startTutorial resets both counters and calls doTutorialStep.
 * doTutorialStep sets the labels through updateInstructions, uncovers one or two tiles on the mask
 * and installs a tile press callback. That callback, or OnClick on this object's overlay collider,
 * bumps the counters and calls doTutorialStep again, until endTutorial fades everything out and
 * hands the board back to gameManager for normal play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Gameboard tutorial seen during gameplay.
/// </summary>
public class TutorialManager : MonoBehaviour {

    /// <summary>
    /// Board owner that supplies grid node transforms, tiles by grid ID, input status, the blue
    /// fusion effect and the game state that endTutorial restores.
    /// </summary>
    public ClassicGame gameManager;

    // UI
    public GameObject uiMainAnchor;
    /// <summary>
    /// Set in the inspector, but replaced by a fresh prefab instance in initTutorialMask.
    /// </summary>
    public TutorialMask tutorialMask;
    public UILabel tutorialInstructionsLabel;
    public UILabel tutorialActionLabel;
    public GameObject tutorialMainInstructionsNode;
    private GameObject tutorialArrowObj;
    /// <summary>
    /// Kept so the next set or reset call can Kill it before another tween takes over the same
    /// transform.
    /// </summary>
    private Sequence tutorialArrowSequence;
    private GameObject tutorialFingerObj;
    private Sequence tutorialFingerSequence;
    /// <summary>
    /// Three expression variants of the board mascot; steps switch between them by cross-fading
    /// alpha.
    /// </summary>
    private GameObject tutorialMascotDefault;
    private GameObject tutorialMascotHappy;
    private GameObject tutorialMascotSad;
    /// <summary>
    /// Explanation images shown in place of the instruction text at steps 7 and 8.
    /// </summary>
    private GameObject tutorialImagery1;
    private GameObject tutorialImagery2;

    // current step in tutorial
    private int currentTutorialStep = 1;
    /// <summary>
    /// Sub-step within the current step. tutorialStepNext resets it to 1, tutorialSubStepNext
    /// increments it, and steps 4 to 7 branch on it.
    /// </summary>
    private int currentTutorialSubStep = 1;

    /// <summary>
    /// Speech-bubble mascot used for steps 1 to 3; it stays parked far off screen until step 1
    /// moves it to the anchor origin.
    /// </summary>
    private MascotSpeechController preTutorialMascot;

    /// <summary>
    /// Blue effect max duration saved by onBlueStarEffectTriggered and restored in step 8.
    /// </summary>
    private float originalEffectBlueMaxDuration;
    /// <summary>
    /// Depth forced onto every pointer position, so the arrow and finger share one z whatever z the
    /// tile transforms have.
    /// </summary>
    private float tutorialPointerZIndex;

    void Start() {
        // do nothing
    }

    void Update() {
        // do nothing
    }

    /// <summary>
    /// given grid ID, return the position of that tile in uiMainAnchor local coords
    /// </summary>
    /// <param name="gridID">Grid ID.</param>
    private Vector3 getGridPositionInUICoords(int gridID) {
        // TransformPoint(Vector3.zero) gives the world position of the grid node's origin.
        Vector3 tilePosInWorldGameBoardCoords = gameManager.gridNodes[gridID].TransformPoint(Vector3.zero);

        tilePosInWorldGameBoardCoords.z = tutorialPointerZIndex;

        // convert the world position to uiMainAnchor local coords
        Vector3 tilePosInLocalAnchorCoords = uiMainAnchor.transform.InverseTransformPoint(tilePosInWorldGameBoardCoords);
        // Set again after the inverse transform, because the anchor's own z offset or rotation can
        // change z during conversion.
        tilePosInLocalAnchorCoords.z = tutorialPointerZIndex;

        return tilePosInLocalAnchorCoords;
    }       

    /// <summary>
    /// Must run before startTutorial, since every step dereferences the objects created here; each
    /// call only fills its own fields, so their order among themselves does not matter.
    /// </summary>
    public void init() {
        initTutorialMask();
        initTutorialArrow();
        initTutorialFinger();
        initTutorialMascot();
        initTutorialImagery();
    }

    private void initTutorialImagery() {
        // Both images sit at the same spot under the instructions node and start inactive;
        // updateInstructions shows imagery1 at step 7 and swaps to imagery2 at step 8.
        tutorialImagery1 = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/TutorialImagery_Essence01", tutorialMainInstructionsNode.transform);
        tutorialImagery1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        tutorialImagery1.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        tutorialImagery1.SetActive(false);
        tutorialImagery2 = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/TutorialImagery_Essence02", tutorialMainInstructionsNode.transform);
        tutorialImagery2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        tutorialImagery2.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        tutorialImagery2.SetActive(false);
    }

    private void initTutorialMask() {
        if (tutorialMask != null) {
            DestroyImmediate(tutorialMask);
        }
        // Parented to this object's parent rather than to uiMainAnchor, at local z -1.
        GameObject tutorialMaskObj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/TutorialMask", transform.parent);
        tutorialMaskObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        tutorialMaskObj.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
        tutorialMask = tutorialMaskObj.GetComponent<TutorialMask>();
    }

    private void initTutorialArrow() {
        if (tutorialArrowObj != null) {
            DestroyImmediate(tutorialArrowObj);
        }

        tutorialArrowObj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/TutorialPointerArrow", uiMainAnchor.transform);
        tutorialArrowObj.transform.localScale = Vector3.one;
        // x -1000 parks the pointer off screen until a step positions it; resetTutorialArrow parks
        // it at the same x.
        tutorialArrowObj.transform.localPosition = new Vector3(-1000.0f, 0.0f, 0.0f);
    }

    private void initTutorialFinger() {
        if (tutorialFingerObj != null) {
            DestroyImmediate(tutorialFingerObj);
        }

        tutorialFingerObj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/TutorialPointerFinger", uiMainAnchor.transform);
        tutorialFingerObj.transform.localScale = Vector3.one;
        tutorialFingerObj.transform.localPosition = new Vector3(-1000.0f, 0.0f, 0.0f);
    }

    private void initTutorialMascot() {
        if (tutorialMascotDefault != null) {
            DestroyImmediate(tutorialMascotDefault);
        }
        tutorialMascotDefault = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/Mascot_Default", uiMainAnchor.transform);
        tutorialMascotDefault.transform.localScale = Vector3.one;
        // All three variants share one position and start at alpha 0 (animation time 0), so steps
        // change expression by fading alpha rather than by moving or activating objects.
        tutorialMascotDefault.transform.localPosition = new Vector3(252f, 378f, 0.0f);
        animateSetVisibility(tutorialMascotDefault, false, 0.0f);

        if (tutorialMascotHappy != null) {
            DestroyImmediate(tutorialMascotHappy);
        }
        tutorialMascotHappy = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/Mascot_Happy", uiMainAnchor.transform);
        tutorialMascotHappy.transform.localScale = Vector3.one;
        tutorialMascotHappy.transform.localPosition = new Vector3(252f, 378f, 0.0f);
        animateSetVisibility(tutorialMascotHappy, false, 0.0f);

        if (tutorialMascotSad != null) {
            DestroyImmediate(tutorialMascotSad);
        }
        tutorialMascotSad = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/Mascot_Sad", uiMainAnchor.transform);
        tutorialMascotSad.transform.localScale = Vector3.one;
        tutorialMascotSad.transform.localPosition = new Vector3(252f, 378f, 0.0f);
        animateSetVisibility(tutorialMascotSad, false, 0.0f);

        if (preTutorialMascot != null) {
            DestroyImmediate(preTutorialMascot);
        }
        GameObject preTutorialMascotObj = GameHelper.Instance.createGameObjectPrefab("Prefabs/Classic/MascotSpeech_01", uiMainAnchor.transform);
        preTutorialMascotObj.transform.localScale = Vector3.one;
        // x -10000 keeps the speech mascot out of view until step 1 moves it to the local origin.
        preTutorialMascotObj.transform.localPosition = new Vector3(-10000f, 0.0f, 0.0f);
        preTutorialMascot = preTutorialMascotObj.GetComponent<MascotSpeechController>();
    }

    /// <summary>
    /// Points at a fixed UI position: the sequence runs between a point 20 units below pos and pos
    /// itself, with 0.15 s per leg. Killing the old sequence first keeps two tweens from driving
    /// the arrow at once.
    /// </summary>
    private void setTutorialArrow(Vector3 pos, bool playSequence = true) {
        pos.z = tutorialPointerZIndex;
        Vector3 pt1 = pos;
        Vector3 pt2 = pos - new Vector3(0, 20, 0);
        if (tutorialArrowSequence != null) {
            tutorialArrowSequence.Kill();
        }
        tutorialArrowSequence = MojoTweenHelper.createSequenceEbbingTwoPoints(tutorialArrowObj, pt2, pt1, 0.15f, 0.15f);
        if (playSequence) {
            tutorialArrowSequence.Play();
        }
    }

    /// <summary>
    /// Tile variant: the rest point is 45 units below the tile centre and the other point is 20
    /// above that. For example, a tile at (100, 200) gives pt2 (100, 155) and pt1 (100, 175).
    /// </summary>
    private void setTutorialArrow(int gridID, bool playSequence = true) {
        Vector3 finalPos = getGridPositionInUICoords(gridID);
        finalPos.z = tutorialPointerZIndex;
        Vector3 pt2 = finalPos - new Vector3(0.0f, 45f, 0.0f);
        Vector3 pt1 = pt2 + new Vector3(0, 20, 0);
        if (tutorialArrowSequence != null) {
            tutorialArrowSequence.Kill();
        }
        tutorialArrowSequence = MojoTweenHelper.createSequenceEbbingTwoPoints(tutorialArrowObj, pt1, pt2, 0.15f, 0.15f);
        if (playSequence) {
            tutorialArrowSequence.Play();
        }
    }

    /// <summary>
    /// Killing and then nulling the sequence stops any ebb before the arrow is parked, so a running
    /// tween cannot pull it back on screen.
    /// </summary>
    private void resetTutorialArrow() {
        if (tutorialArrowSequence != null) {
            tutorialArrowSequence.Kill();
        }
        tutorialArrowSequence = null;
        tutorialArrowObj.transform.localPosition = new Vector3(-1000.0f, 0.0f, tutorialPointerZIndex);
    }

    /// <summary>
    /// Finger counterpart of setTutorialArrow(Vector3), with the same 20-unit span and 0.15 s legs
    /// on its own sequence field.
    /// </summary>
    private void setTutorialFinger(Vector3 pos, bool playSequence = true) {
        pos.z = tutorialPointerZIndex;
        Vector3 pt1 = pos;
        Vector3 pt2 = pos - new Vector3(0, 20, 0);
        if (tutorialFingerSequence != null) {
            tutorialFingerSequence.Kill();
        }
        tutorialFingerSequence = MojoTweenHelper.createSequenceEbbingTwoPoints(tutorialFingerObj, pt2, pt1, 0.15f, 0.15f);
        if (playSequence) {
            tutorialFingerSequence.Play();
        }
    }

    /// <summary>
    /// Uses the same 45-unit drop under the tile as the arrow, so both pointers mark one spot for a
    /// given grid ID.
    /// </summary>
    private void setTutorialFinger(int gridID, bool playSequence = true) {
        Vector3 finalPos = getGridPositionInUICoords(gridID);
        finalPos.z = tutorialPointerZIndex;
        Vector3 pt2 = finalPos - new Vector3(0.0f, 45f, 0.0f);
        Vector3 pt1 = pt2 + new Vector3(0, 20, 0);
        if (tutorialFingerSequence != null) {
            tutorialFingerSequence.Kill();
        }
        tutorialFingerSequence = MojoTweenHelper.createSequenceEbbingTwoPoints(tutorialFingerObj, pt1, pt2, 0.15f, 0.15f);
        if (playSequence) {
            tutorialFingerSequence.Play();
        }
    }

    private void resetTutorialFinger() {
        if (tutorialFingerSequence != null) {
            tutorialFingerSequence.Kill();
        }
        tutorialFingerSequence = null;
        tutorialFingerObj.transform.localPosition = new Vector3(-1000.0f, 0.0f, tutorialPointerZIndex);
    }

    /// <summary>
    /// Drags the finger from one tile to another in a straight line. It snaps to the from tile
    /// first, then a single linear localPosition tween reaches the to tile in time seconds;
    /// AutoKill disposes of the sequence once it completes. Both ends use the same 45-unit drop as
    /// setTutorialFinger.
    /// </summary>
    private void setTutorialFingerMove(int fromGridID, int toGridID, float time, bool playSequence = true) {
        Vector3 fromPos = getGridPositionInUICoords(fromGridID);
        Vector3 toPos = getGridPositionInUICoords(toGridID);
        fromPos -= new Vector3(0.0f, 45f, 0.0f);
        toPos -= new Vector3(0.0f, 45f, 0.0f);

        tutorialFingerObj.transform.localPosition = fromPos;

        if (tutorialFingerSequence != null) {
            tutorialFingerSequence.Kill();
        }
        tutorialFingerSequence = new Sequence(new SequenceParms().AutoKill(true));
        TweenParms fingerMoveParms = new TweenParms();
        fingerMoveParms.Prop("localPosition", toPos);
        fingerMoveParms.Ease(EaseType.Linear);
        Tweener tweenFingerMove = HOTween.To(tutorialFingerObj.transform, time, fingerMoveParms);
        tutorialFingerSequence.Append(tweenFingerMove);
        if (playSequence) {
            tutorialFingerSequence.Play();
        }
    }

    /// <summary>
    /// Press callback for tile 14 in step 6, sub-step 2. It saves the blue effect's max duration,
    /// then raises both the max and the remaining duration by a huge amount so the effect keeps
    /// running through the explanation screens; step 8 restores the max and subtracts the same
    /// amount.
    /// </summary>
    private void onBlueStarEffectTriggered(Tile eventTile) {
        originalEffectBlueMaxDuration = gameManager.fusionEffectBlue.maxEffectDuration;
        gameManager.fusionEffectBlue.setMaxDuration(9999999.0f);
        gameManager.fusionEffectBlue.addDuration(9999999.0f);
        tutorialStepNext(eventTile);
    }

    /// <summary>
    /// Moves to the next step at sub-step 1. Clearing the pressed tile's callback stops a second
    /// press of that tile from advancing again; OnClick and the coroutines pass null.
    /// </summary>
    private void tutorialStepNext(Tile eventTile) {
        currentTutorialStep++;
        currentTutorialSubStep = 1;
        if (eventTile != null) {
            eventTile.setOnPressCallback(null);
        }
        doTutorialStep(currentTutorialStep);
    }

    /// <summary>
    /// Like tutorialStepNext, but it stays on the current step, so doTutorialStep redraws it and
    /// takes its later sub-step branch.
    /// </summary>
    private void tutorialSubStepNext(Tile eventTile) {
        currentTutorialSubStep++;
        if (eventTile != null) {
            eventTile.setOnPressCallback(null);
        }
        doTutorialStep(currentTutorialStep);
    }

    public void startTutorial() {
        currentTutorialStep = 1;
        currentTutorialSubStep = 1;
        doTutorialStep(currentTutorialStep);
    }

    /// <summary>
    /// Does the tutorial step.
    /// </summary>
    /// <param name="step">Step.</param>
    public void doTutorialStep(int step) {
        // Labels are updated for every step, including 9; step 9 has no branch below, so it only
        // changes text.
        updateInstructions(step);
        // Steps 1 to 3 are speech slides: the grid is inactive and fully masked, and the overlay
        // collider is pulled forward so taps reach OnClick.
        if (step == 1) {
            tutorialMainInstructionsNode.SetActive(false);
            gameManager.setEntireGridEventReceiverStatus(Tile.EventReceiverStatus.TutorialInactive);
            tutorialMask.setVisibilityAll(true);
            bringOverlayColliderToFront(true);

            preTutorialMascot.hideAllMascot();
            preTutorialMascot.gameObject.transform.localPosition = Vector3.zero;
            animateSetVisibility(preTutorialMascot.mascotDefault.gameObject, true, 0.1f);
            preTutorialMascot.toggleBackground(false);
            preTutorialMascot.setSpeechText("Hi! I'm Shera, Guardian of the Magic Temple.");
            // The finger ebbs at a fixed UI point rather than over a tile.
            setTutorialFinger(new Vector3(260, -305, 0), true);
        } else if (step == 2) {
            animateSetVisibility(preTutorialMascot.mascotHappy.gameObject, true, 0.5f);
            animateSetVisibility(preTutorialMascot.mascotDefault.gameObject, false, 0.5f);
            preTutorialMascot.setSpeechText("The temple holds great elemental magic! Shera will make you a great wizard!");
        } else if (step == 3) {
            animateSetVisibility(preTutorialMascot.mascotHappy.gameObject, true, 0.5f);
            animateSetVisibility(preTutorialMascot.mascotSad.gameObject, false, 0.5f);
            preTutorialMascot.setSpeechText("Are you ready? Let's go!");
        } else if (step == 4) {
            // Step 4 starts board play. The speech mascot is removed, and the overlay collider
            // goes back to z 0 so tile presses get through; only unmasked tiles flagged
            // TutorialActive respond.
            preTutorialMascot.hideAllMascot();
            preTutorialMascot.gameObject.SetActive(false);
            resetTutorialFinger();
            tutorialMainInstructionsNode.SetActive(true);
            gameManager.setEntireGridEventReceiverStatus(Tile.EventReceiverStatus.TutorialInactive);
            tutorialMask.setVisibilityAll(true);
            bringOverlayColliderToFront(false);
            animateSetVisibility(tutorialMascotDefault, true, 0.5f);
            // Sub-step 1 exposes tile 9, and pressing it moves to sub-step 2. Sub-step 2 keeps 9
            // uncovered and adds 12, and pressing 12 moves to step 5. Steps 5 and 6 follow the
            // same two-press pattern with tiles 2 then 14, and 0 then 14.
            if (currentTutorialSubStep == 1) {
                tutorialMask.setVisibility(9, false);
                Tile gridTile = gameManager.getTileByGridID(9);
                gridTile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialActive;
                setTutorialFinger(9, true);
                gridTile.setOnPressCallback(tutorialSubStepNext);
            } else {
                tutorialMask.setVisibility(9, false);
                tutorialMask.setVisibility(12, false);
                Tile gridTile = gameManager.getTileByGridID(12);
                gridTile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialActive;
                setTutorialFinger(12, true);
                gridTile.setOnPressCallback(tutorialStepNext);
            }
        } else if (step == 5) {
            // The grid is deactivated and fully masked again on each redraw, so only the tile
            // chosen for the current sub-step accepts presses.
            gameManager.setEntireGridEventReceiverStatus(Tile.EventReceiverStatus.TutorialInactive);
            tutorialMask.setVisibilityAll(true);
            if (currentTutorialSubStep == 1) {
                tutorialMask.setVisibility(2, false);
                Tile gridTile = gameManager.getTileByGridID(2);
                gridTile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialActive;
                setTutorialFinger(2, true);
                gridTile.setOnPressCallback(tutorialSubStepNext);
            } else {
                tutorialMask.setVisibility(2, false);
                tutorialMask.setVisibility(14, false);
                Tile gridTile = gameManager.getTileByGridID(14);
                gridTile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialActive;
                setTutorialFinger(14, true);
                gridTile.setOnPressCallback(tutorialStepNext);
            }
        } else if (step == 6) {
            gameManager.setEntireGridEventReceiverStatus(Tile.EventReceiverStatus.TutorialInactive);
            tutorialMask.setVisibilityAll(true);
            animateSetVisibility(tutorialMascotDefault, true, 0.5f);
            animateSetVisibility(tutorialMascotSad, false, 0.5f);
            if (currentTutorialSubStep == 1) {
                tutorialMask.setVisibility(0, false);
                Tile gridTile = gameManager.getTileByGridID(0);
                gridTile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialActive;
                setTutorialFinger(0, true);
                gridTile.setOnPressCallback(tutorialSubStepNext);
            } else {
                tutorialMask.setVisibility(0, false);
                tutorialMask.setVisibility(14, false);
                Tile gridTile = gameManager.getTileByGridID(14);
                gridTile.eventReceiverStatus = Tile.EventReceiverStatus.TutorialActive;
                setTutorialFinger(14, true);
                // Pressing tile 14 here extends the blue effect before moving on to step 7.
                gridTile.setOnPressCallback(onBlueStarEffectTriggered);
            }
        } else if (step == 7) {
            // Step 7 is entered twice: at sub-step 1 from step 6, and at sub-step 2 from OnClick.
            // Both bring the overlay forward for taps; sub-step 2 also points the arrow at a fixed
            // UI spot and turns the timer mask off.
            resetTutorialFinger();
            tutorialMask.setVisibilityAll(true);
            animateSetVisibility(tutorialMascotDefault, false, 0.5f);
            animateSetVisibility(tutorialMascotSad, false, 0.5f);
            animateSetVisibility(tutorialMascotHappy, true, 0.5f);
            bringOverlayColliderToFront(true);
            if (currentTutorialSubStep == 2) {
                setTutorialArrow(new Vector3(0, 210, 0), true);
                tutorialMask.setTimerVisibility(false);
            }
        } else if (step == 8) {
            resetTutorialArrow();
            tutorialMask.setVisibilityAll(true);
            animateSetVisibility(tutorialMascotDefault, true, 0.5f);
            animateSetVisibility(tutorialMascotSad, false, 0.5f);
            animateSetVisibility(tutorialMascotHappy, false, 0.5f);
            // Undoes onBlueStarEffectTriggered by restoring the saved max and removing the added
            // duration.
            gameManager.fusionEffectBlue.setMaxDuration(originalEffectBlueMaxDuration);
            gameManager.fusionEffectBlue.addDuration(-9999999.0f);
            bringOverlayColliderToFront(true);
        } else if (step == 10) {
            animateSetVisibility(tutorialMascotDefault, false, 0.5f);
            animateSetVisibility(tutorialMascotSad, false, 0.5f);
            animateSetVisibility(tutorialMascotHappy, true, 0.5f);
        }
    }

    /// <summary>
    /// Sets the label text and imagery per step; steps 1 to 3 leave the labels alone because their
    /// text lives in the speech mascot.
    /// </summary>
    private void updateInstructions(int step) {
        if (step == 4) { 
            tutorialInstructionsLabel.text = "Match Gems of the same icon AND color!";
            tutorialActionLabel.gameObject.SetActive(true);
        } else if (step == 5) { 
            tutorialInstructionsLabel.text = "Great! Let's try again!";
            tutorialActionLabel.gameObject.SetActive(true);
        } else if (step == 6) { 
            tutorialInstructionsLabel.text = "Matching Gems give you temporary [FFD01F]Magic Essence[-]. Try it!";
            tutorialActionLabel.gameObject.SetActive(true);
        } else if (step == 7) { 
            // From step 7 the instruction label is hidden and imagery1 takes its place; step 9
            // brings the label back.
            tutorialImagery1.SetActive(true);
            tutorialInstructionsLabel.gameObject.SetActive(false);
            tutorialActionLabel.gameObject.SetActive(true);
        } else if (step == 8) { 
            tutorialImagery1.SetActive(false);
            tutorialImagery2.SetActive(true); 
            tutorialActionLabel.text = "Tap to continue";
        } else if (step == 9) { 
            tutorialImagery2.SetActive(false);
            tutorialInstructionsLabel.gameObject.SetActive(true);
            tutorialInstructionsLabel.text = "You have [FFD01F]60 seconds[-]. Good luck, wizard!";
            tutorialActionLabel.text = "Tap to play!";
        }
    }
  
    /// <summary>
    /// Tap handler for this object's overlay collider, which takes taps while
    /// bringOverlayColliderToFront(true) holds it forward. Steps 4 to 6 have no case, so they
    /// advance only through tile press callbacks. Trace: step 7 sub-step 1 goes to sub-step 2,
    /// sub-step 2 goes to step 8, step 8 goes to step 9, and a tap at step 9 calls endTutorial.
    /// </summary>
    void OnClick() {
        switch (currentTutorialStep) {
        case 1:
            if (currentTutorialSubStep == 1) {
                tutorialStepNext (null);
            }
            break;
        case 2:
            if (currentTutorialSubStep == 1) {
                tutorialStepNext (null);
            }
            break;
        case 3:
            if (currentTutorialSubStep == 1) {
                tutorialStepNext (null);
            }
            break;
        case 7:
            if (currentTutorialSubStep == 1) {
                tutorialSubStepNext (null);
            } else if (currentTutorialSubStep == 2) {
                tutorialStepNext (null);
            }
            break;
        case 8:
            if (currentTutorialSubStep == 1) {
                tutorialStepNext (null);
            }
            break;
        case 9:
            endTutorial ();
            break;
        }    
    }
 
    /// <summary>
    /// Moves the collider centre along z and keeps x and y: -720 for steps that wait for a tap
    /// anywhere, 0 for steps that wait for a tile press.
    /// </summary>
    private void bringOverlayColliderToFront(bool flag) {
        BoxCollider col = gameObject.GetComponent<BoxCollider>();
        if (flag) {
            col.center = new Vector3(col.center.x, col.center.y, -720.0f);
        } else {
            col.center = new Vector3(col.center.x, col.center.y, 0.0f);
        }
    }

    /// <summary>
    /// Scripted demo move. The finger jumps under tile 4, and after 0.1 s tile 4 is selected and
    /// checked for a match. The finger then slides to tile 11 over 1 s. Tile 11 is selected and
    /// checked 1.25 s after the slide starts, leaving 0.25 s of slack, and the sub-step advances
    /// 1.1 s later.
    /// </summary>
    private IEnumerator tutorialStep3Coroutine1() {
        Vector3 grid1LocInUI = getGridPositionInUICoords(4);
        grid1LocInUI -= new Vector3(0, 45.0f, 0);
        tutorialFingerObj.transform.localPosition = grid1LocInUI;
        yield return new WaitForSeconds(0.1f);
        gameManager.toggleTileSelection(4);
        gameManager.checkTileMatch();
        yield return new WaitForSeconds(0.06f);
        setTutorialFingerMove(4, 11, 1.0f, true);
        yield return new WaitForSeconds(1.25f);
        gameManager.toggleTileSelection(11);
        gameManager.checkTileMatch();
        resetTutorialFinger();
        yield return new WaitForSeconds(1.1f);
        tutorialSubStepNext(null);
    }

    /// <summary>
    /// Same demo for tiles 13 and 15, except that it ends by advancing the step.
    /// </summary>
    private IEnumerator tutorialStep3Coroutine2() {
        Vector3 grid1LocInUI = getGridPositionInUICoords(13);
        grid1LocInUI -= new Vector3(0, 45.0f, 0);
        tutorialFingerObj.transform.localPosition = grid1LocInUI;
        yield return new WaitForSeconds(0.1f);
        gameManager.toggleTileSelection(13);
        gameManager.checkTileMatch();
        yield return new WaitForSeconds(0.06f);
        setTutorialFingerMove(13, 15, 1.0f, true);
        yield return new WaitForSeconds(1.25f);
        gameManager.toggleTileSelection(15);
        gameManager.checkTileMatch();
        resetTutorialFinger();
        yield return new WaitForSeconds(1.1f);
        tutorialStepNext(null);
    }

    /// <summary>
    /// End the tutorial.
    /// </summary>
    public void endTutorial() {
        // Fades the mask and the UI over 1 s, then restores normal play on gameManager: input
        // Active, game state Playing, blue star orb effect killed, tutorial selector off, and the
        // timer start hook called.
        tutorialMask.animateSetVisibilityAll(false, 1.0f);
        bringOverlayColliderToFront(false);
        resetTutorialArrow();
        resetTutorialFinger();

        animateSetVisibility(tutorialMascotDefault, false, 1.0f);
        animateSetVisibility(tutorialMascotSad, false, 1.0f);
        animateSetVisibility(tutorialMascotHappy, false, 1.0f);
        animateSetVisibility(tutorialMainInstructionsNode, false, 1.0f);
        gameManager.isTutorial = false;
        gameManager.killStarOrbEffect(Tile.TileColor.Blue);
        gameManager.gameStats.gameState = GameState.Playing;
        gameManager.setEntireGridEventReceiverStatus(Tile.EventReceiverStatus.Active);
        gameManager.setSelectorForTutorial(false);
        gameManager.onTimerStartAnimationOver();

        // The 2 s wait outlasts the 1 s fades before this object is disabled and the mask
        // destroyed.
        StartCoroutine(removeTutorialNodeCoroutine());
    }

    private IEnumerator removeTutorialNodeCoroutine() {
        yield return new WaitForSeconds(2.0f);
        gameObject.SetActive(false);
        Destroy(tutorialMask.gameObject);
    }

    /// <summary>
    /// Fades the sprites and labels of the given object in or out.
    /// </summary>
    /// <param name="isVisible">If set to <c>true</c> is visible.</param>
    public void animateSetVisibility(GameObject obj, bool isVisible, float animationTime = 1.0f) {
        // The alpha target is 1 or 0. Every UISprite and UILabel under obj gets its own tween, so
        // an object with no such children is left unchanged, and inactive children are skipped by
        // GetComponentsInChildren.
        float targetAlpha = 0.0f;
        if (isVisible) {
            targetAlpha = 1.0f;
        }
        UISprite[] sprites = obj.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < sprites.Length; i++) {
            HOTween.To(sprites[i], animationTime, new TweenParms().Prop("alpha", targetAlpha));
        }
        UILabel[] labels = obj.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++) {
            HOTween.To(labels[i], animationTime, new TweenParms().Prop("alpha", targetAlpha));
        }
    }
}
