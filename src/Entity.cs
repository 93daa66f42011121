/*
 * An item that can be picked up into the inventory. Clicking it or calling Push finds a free Cell,
 * registers the item there, scales it to fit the cell and hides it. A particle effect then flies
 * from the item's scene position to the cell, and when the tween ends OnPushComplete shows the
 * item inside the cell. Selection, deselection and pickup can also write named values into a
 * HelpBehaviour. combineWith and combineResult define the partner item and what the pair produces.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class Entity : MonoBehaviour, IPointerClickHandler {

    /// <summary>
    /// Flight time is distance divided by this speed, scaled by the push duration; it is set in
    /// Start.
    /// </summary>
    private float flyingSpeed;

    public Sprite drawableOnPickup;
    public Entity combineWith;
    public Entity combineResult;

    private Cell freeCell;
    private GameObject pushEffect;
    private GameManager gameManager;
    private Vector3 inventoryPosition;
    private Vector3 defaultObjectScale;
    private Vector3 awayPosition;
    private Action onPushCompleteAction;
    private Action onPushAction;
    private Action onSelect;
    private Action onDeselect;
    public HelpBehaviour help;
    public HelpBehaviour.Requirement onPickupRequirement;
    public HelpBehaviour.Requirement onSelectRequirement;
    public HelpBehaviour.Requirement onDeselectRequirement;

    private AudioManager audioManager;
    private AudioClip onPickSound;


    // Use this for initialization
    void Start () {
        flyingSpeed = 10.0f;
        onPickSound = (AudioClip)Resources.Load("Sounds/PickItem", typeof(AudioClip));
        audioManager = FindObjectOfType<AudioManager>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        inventoryPosition = new Vector3(0, 0, -3);
        awayPosition = new Vector3(0, 0, -100);
        // Created once and handed to LeanTween as the completion callback of every push tween.
        onPushCompleteAction = new Action(OnPushComplete);
    }

    private void OnPushComplete()
    {
        // pushEffect is set only by a successful Push, so this does nothing for an item that was
        // never pushed. Turning looping off lets the particle system finish its current cycle
        // instead of repeating.
        if (pushEffect != null)
        {
            gameObject.SetActive(true);
            gameObject.transform.localPosition = inventoryPosition;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            pushEffect.GetComponent<ParticleSystem>().loop = false;
        }
    }

    public virtual void Use() { }

    public void SetOnPushAction(Action action)
    {
        onPushAction = action;
    }

    public virtual Entity GetCombineWith()
    {
        return combineWith;
    }

    public virtual bool EqualsCombineWith(Entity entity)
    {
        // Reads combineWith directly; Cell checks GetCombineWith for null before calling this.
        return GetCombineWith().Equals(entity);
    }

    public Entity GetCombineResult()
    {
        return combineResult;
    }

    /// <summary>
    /// Both parameterless entry points use the full duration of 1.
    /// </summary>
    public void PushAnimationEvent()
    {
        Push(1.0f);
    }

    public void Push()
    {
        Push(1.0f);
    }

    public void OnDeselect()
    {
        if (onDeselect != null)
        {
            onDeselect();
        }


        // A requirement with an empty name counts as unset, so no help value is written.
        if (onDeselectRequirement.name.Length > 0)
        {
            help.SetValue(onDeselectRequirement.name, onDeselectRequirement.value);
        }
    }

    public void OnSelect()
    {
        if (onSelect != null)
        {
            onSelect();
        }

        if (onSelectRequirement.name.Length > 0)
        {
            help.SetValue(onSelectRequirement.name, onSelectRequirement.value);
        }
    }

    public void Push(float duration)
    {
        if (audioManager != null) {
            audioManager.PlaySound(onPickSound);
        }

        // When no cell is free, the pickup sound has already played, but the item stays where it
        // is and nothing else changes.
        freeCell = gameManager.GetInventoryController().GetFreeCell();

        if (freeCell != null)
        {
            if (gameObject.GetComponent<Animator>() != null)
            {
                gameObject.GetComponent<Animator>().enabled = false;
            }

            if (drawableOnPickup != null)
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = drawableOnPickup;
            }

            freeCell.SetEntity(this);
            pushEffect = (GameObject)Instantiate(Resources.Load("PushEffect"));
            pushEffect.transform.position = gameObject.transform.position;

            // Example against the 100x109 cell: a size of 200 by 109 gives a width ratio of 2,
            // which beats the height ratio of 1, so scale is 0.5. An item within both limits keeps
            // scale 1. A larger item shrinks by its worse-overflowing axis, so both sides fit.
            float width = gameObject.GetComponent<SpriteRenderer>().bounds.size.x * 100; // multiplied by 100 for canvas (instead Screen)
            float height = gameObject.GetComponent<SpriteRenderer>().bounds.size.y * 100; // multiplied by 100 for canvas (instead Screen)
            float scale = 1.0f; // 100x109 px — cell size

            if (width > 100 || height > 109) {
                if (width / 100 > height / 109) {
                    scale = 1 / (width / 100);
                } else {
                    scale = 1 / (height / 109);
                }
            }

            // Deactivated, parented to the cell, parked at awayPosition with its renderer off, the
            // item stays hidden while the effect flies. OnPushComplete reactivates it at
            // inventoryPosition.
            gameObject.SetActive(false);
            gameObject.transform.localScale = new Vector3(scale, scale, 1);
            gameObject.transform.parent = freeCell.gameObject.transform;
            gameObject.transform.localPosition = awayPosition;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            // Example: a distance of 5 with duration 1 gives a 0.5 second flight, while Push(0)
            // from a combine or Use arrives at once.
            float distance = Vector2.Distance(pushEffect.transform.position, freeCell.transform.position);
            LeanTween.move(pushEffect, freeCell.transform.position, duration * (distance / flyingSpeed)).setOnComplete(onPushCompleteAction);

            if (onPushAction != null)
            {
                onPushAction();
            }

            if (onPickupRequirement.name.Length > 0)
            {
                help.SetValue(onPickupRequirement.name, onPickupRequirement.value);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Push();
    }
}
