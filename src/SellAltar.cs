/*
 * Shop pedestal holding one item (subject) at carryTrans for the player to buy with runes.
 * SetSubject parks the item: it disables its Loot and CarryItem, records its kind and marks the
 * altar ready. Until the item is bought, each frame wobbles it in place. Within 1 unit of the
 * player, the altar has the SpiritMerchant announce the price and buys on the reload button.
 * BuyItem spends runes and re-enables the item; LookToReplace then drops the player's matching
 * gear or equips the item, and empties the altar.
 */
using UnityEngine;
 public class SellAltar : MonoBehaviour
 {
     public Transform carryTrans;
     public GameObject subject;
     SpiritMerchant merch;
     /// <summary>
     /// Overwritten in Start by RandomizePrice.
     /// </summary>
     public int cost = 3;
     public SCON scon;
     public bool itemBought;
     bool hasItem;
     float sine;
     public Loot loot;
     CarryItem item;
     bool init;
     string itemType;
     /// <summary>
     /// Kinds are checked head, gun, then backpack, so a subject with several of these components
     /// reports the first match.
     /// </summary>
     public string ITEMTYPE{
        get{return itemType;}
     }
     Vector2 carrydir;
     RanDir carryrandir;
     void Awake()
     {
        // Awake parks an inspector-assigned subject; Start repeats this after carryrandir exists.
        SetSubject(subject);
     }
     void Start()
     {
        scon = GetComponentInChildren<SCON>();
        scon.AddAnimation("idle", 90, 6, true);

        sine = Random.Range(-1000f, -660f);
        carryrandir = gameObject.AddComponent<RanDir>();
        carryrandir.SetSpeed(3f);
        SetSubject(subject);
        RandomizePrice();
        
     }
     public void RandomizePrice()
     {
        // Int Random.Range excludes 4, so the price is 1, 2 or 3 runes, and 0 when
        // LevelContains("limbo") is true.
        cost = Random.Range(1, 4);
        if(CurrentLevelCounter.LevelContains("limbo"))
        {
            cost = 0;
        }
     }


     public void SetSubject(GameObject g)
     {
        subject = g;
        if(subject != null)
        {
            subject.transform.position = carryTrans.position;
            loot = subject.GetComponent<Loot>();
            if(loot != null)
            {
                loot.enabled = false;
            }
            item = subject.GetComponent<CarryItem>();
            if(item != null)
            {
                item.pickupCD.Stop();
                item.enabled = false;
            }
            // Guns are held pointing right and other items pointing up; Update adds a small random
            // wander to this direction.
            if(subject.GetComponent<Gun>() != null)
            {
                carrydir = Vector2.right;
            }
            else
            {
                carrydir = Vector2.up;
            }
            if(subject.GetComponent<PlayerHead>() != null)
            {
                itemType = "head";
            }
            else if(subject.GetComponent<Gun>() != null)
            {
                itemType = "gun";
            }
            else if(subject.GetComponent<Backpack>() != null)
            {
                itemType = "backpack";
            }
            else
            {
                itemType = "random";
            }
        }
        hasItem = subject != null;
        init = true;
     }


     void Update()
     {
        // Nothing runs before SetSubject. Frames where the player just picked something up are
        // skipped entirely, including the sine advance.
        if(!init)return;
        if(GameControls.player.JUSTPICKEDSOMETHING)return;
        if(hasItem)
        {
            // A subject that became null while hasItem was true counts as bought.
            if(subject == null)
            {
                itemBought = true;
            }
            else
            {
            if(!itemBought)
            {
                
                Vector2 aimdir = carrydir + carryrandir.Dir(0.2f, 0.3f);
                if(loot != null && loot.scon != null)loot.scon.SetRotationTarget(aimdir, 0.2f);
                if(item != null && item.scon != null)item.scon.SetRotationTarget(aimdir, 0.2f);
                PhysicsObject p = subject.GetComponent<PhysicsObject>();
                p.setAirRotation = false;
                // The item's Loot physics is deactivated again every frame, keeping it parked.
                if(loot != null && loot.phys != null)loot.phys.Deactivate();


                // Below 1 unit, the merchant is found on the first near frame and given the cost
                // from the next; ShowCost only reacts when the value changes.
                float dist = (transform.position - GameControls.player.transform.position).magnitude;
                if(dist < 1f)
                {
                    if(merch == null)
                    {
                        merch = FindObjectOfType<SpiritMerchant>();
                    }
                    else
                    {
                        merch.ShowCost(cost);
                    }
                    GameControls.ShowInputPromptReload(transform.position + Vector3.up * 2f,false);
                    if(PlayerControls.ReloadOnDown(false))
                    {
                        BuyItem();
                    }
                }
            }
            // Checked again because BuyItem may have set itemBought this frame.
            if(!itemBought)KeepItem();
            }
        }
        // Only subjects with Loot are pulled toward the player, at rate 6, until LookToReplace
        // clears subject 0.05 s after the purchase.
        if(itemBought && subject != null && loot != null)
        {
            if(loot.phys != null)loot.phys.VELOCITY = Vector2.zero;
            subject.transform.position = Vector2.Lerp(subject.transform.position, GameControls.player.POSITION, 6f * Time.deltaTime);
        }
        sine += Time.deltaTime;

     }
     void KeepItem()
     {
        // The rigidbody eases toward carryTrans with zeroed velocity, while rotation sways up to
        // 0.5 rad (about 28.6 degrees) each way.
        Rigidbody2D r = subject.GetComponent<Rigidbody2D>();
        if(r != null)
        {
            r.position = Vector2.Lerp(r.position, carryTrans.position, 6f * Time.deltaTime);
            r.velocity = Vector2.zero;
        }
        subject.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Sin(sine) * 0.5f * Mathf.Rad2Deg);
     }
     void BuyItem()
     {
        Player p = GameControls.player;

        // With cost 0 this always succeeds; runes are only deducted after the merchant has reacted
        // and LookToReplace has been scheduled.
        if(StateSaver.inst.runecount >= cost)
        {
            if(merch != null)
            {
                merch.OnSell();
            }
            itemBought = true;
            subject.transform.rotation = Quaternion.identity;
            PhysicsObject pp = subject.GetComponent<PhysicsObject>();
            pp.setAirRotation = true;
            if(loot != null)
            {
                loot.enabled = true;
            }
            if(item != null)
            {
                item.enabled = true;
            }
            // LookToReplace runs 0.05 s later, after Loot and CarryItem are back on.
            Invoke("LookToReplace", 0.05f);
            StateSaver.inst.runecount -= cost;
        }
        else
        {
            if(merch != null)merch.OnCantAfford();

        }
     }
     /// <summary>
     /// For each kind the subject has: if the player already holds one, that one is dropped and the
     /// bought item stays loose; otherwise the bought item is picked up with pickupCD stopped.
     /// SetSubject(null) then empties the altar and sets hasItem false.
     /// </summary>
     void LookToReplace()
     {
        Player p = GameControls.player;
        PlayerHead h = subject.GetComponent<PlayerHead>();
        if(h != null)
        {
            if(p.HASHEAD)
            {
                p.head.item.Drop();
            }
            else
            {
                h.item.pickupCD.Stop();
                h.item.Pickup(p, 2f, false);
            }
        }
        Gun g = subject.GetComponent<Gun>();
        if(g != null)
        {
            if(p.HASGUN)
            {
                p.gun.item.Drop();
            }
            else
            {
                g.item.pickupCD.Stop();
                g.item.Pickup(p, 2f, true);
            }
        }
        Backpack b = subject.GetComponent<Backpack>();
        if(b != null)
        {
            if(p.HASBACKPACK)
            {
                p.backpack.item.Drop();
            }
            else
            {
                b.item.pickupCD.Stop();
                b.item.Pickup(p, 2f, true);
            }
        }
        SetSubject(null);
     }
}
