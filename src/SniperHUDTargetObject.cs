/*
 * Registers itself as a HUD target with its SniperHUDTargets owner at Start and, unless attaching
 * is deferred, hooks the death event of its object's ActionBase so the owner removes it on death.
 * CreateSprite makes inactive sprite copies under an anchor for the owner's use.
 */
using UnityEngine;

public class SniperHUDTargetObject : MonoBehaviour
{
    public enum DynamicOwnerBinding { None, Player }

    public DynamicOwnerBinding dynamicOwner;
    public SniperHUDTargets owner;

    public GameObject targetSpriteToInstatiate;
    public bool showHealthInGUI;

    private OnTriggerInteraction triggerAction;
    private GameObject createdTargetSprite;
    private ActionBase actionBase;
    private bool _waitGameObject;

    /// <summary>
    /// True only after a non-background CreateSprite call produced a sprite.
    /// </summary>
    public bool HasCreatedSprite
    {
        get { return createdTargetSprite != null; }
    }

    /// <summary>
    /// When true, Start does not attach, and AttachToGameObject must be called separately.
    /// </summary>
    public bool LazyGameObjectEvaluation
    {
        get { return _waitGameObject; }
        set { _waitGameObject = value; }
    }

    void Start()
    {
        if (owner == null)
        {
            Debug.Log("Connect " + gameObject.name + " to a SniperHUDTargets or it won't work");
            return;
        }

        owner.AddTarget(this);
        if (LazyGameObjectEvaluation == false)
            this.AttachToGameObject(this.gameObject);
    }

    public void AttachToGameObject(GameObject attachedObject)
    {
        Globals.GetActionOnObject(attachedObject, out actionBase);
        Debug.Log("Attached HUDTarget on " + attachedObject.name + " Actionbase: " + actionBase.gameObject.name);
        // Removing the handler before adding it keeps repeated attaches from subscribing twice.
        actionBase.OnDeathEvent -= OnDeathComplete;
        actionBase.OnDeathEvent += OnDeathComplete;
    }

    public void OnDeathComplete()
    {
        owner.RemoveTarget(this);
    }

    /// <summary>
    /// The copy is parented under the anchor, takes the prototype's scale and world position, and
    /// starts inactive.
    /// </summary>
    GameObject GenerateSprite(GameObject sprite, GameObject targetAnchor)
    {
        GameObject hudtarget = GameObject.Instantiate(sprite);
        hudtarget.transform.parent = targetAnchor.transform;
        hudtarget.transform.localScale = sprite.transform.localScale;
        hudtarget.transform.position = sprite.transform.position;
        hudtarget.SetActive(false);
        return hudtarget;
    }


    public GameObject CreateSprite(GameObject targetAnchor, GameObject defaultSprite, bool background = false)
    {
        // Background copies are returned but not stored. Otherwise the default sprite fills in for
        // a missing prototype and is kept. Null is returned when both are missing.
        if (background == true)
        {
            return GenerateSprite(defaultSprite, targetAnchor);
        }
        else
        {
            if (targetSpriteToInstatiate == null)
                targetSpriteToInstatiate = defaultSprite;
            if (targetSpriteToInstatiate == null)
                return null;

            createdTargetSprite = GenerateSprite(targetSpriteToInstatiate, targetAnchor);
            return createdTargetSprite;
        }
    }

    void Update()
    {

    }
}
