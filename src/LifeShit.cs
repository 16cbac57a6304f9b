using UnityEngine;

/// <summary>
/// Life of a creature: health out of MAXHEALTH. Hurt takes one point (OnHurt) and the last one
/// kills (DEAD, OnDeath); while invincible a hit only raises OnHurtButInvincible. STUNNED holds
/// for a moment after each hit.
/// </summary>
public class LifeShit : MonoBehaviour
{
    public delegate void LifeEvent();
    public event LifeEvent OnHurt;
    public event LifeEvent OnHurtButInvincible;
    public event LifeEvent OnDeath;

    public bool DEAD;
    public int health = 1;
    public bool invincible = false;
    public Vector2 IMPACTDIRECTION;

    [SerializeField]
    int maxhealth = 1;
    float stuntime = 0.25f;
    float stuntimer;

    public int MAXHEALTH
    {
        get { return maxhealth; }
    }
    public bool STUNNED
    {
        get { return stuntimer > 0; }
    }

    void Update()
    {
        if (stuntimer > 0)
            stuntimer -= Time.deltaTime;
    }

    public void Hurt(Vector2 dir)
    {
        if (DEAD)
            return;
        IMPACTDIRECTION = dir;
        if (invincible)
        {
            if (OnHurtButInvincible != null)
                OnHurtButInvincible();
            return;
        }
        health--;
        stuntimer = stuntime;
        if (OnHurt != null)
            OnHurt();
        if (health <= 0)
        {
            health = 0;
            DEAD = true;
            if (OnDeath != null)
                OnDeath();
        }
    }

    /// <summary>
    /// Heals by amount, never above MAXHEALTH.
    /// </summary>
    public void Heal(int amount)
    {
        health = Mathf.Min(health + amount, maxhealth);
    }

    /// <summary>
    /// Sets MAXHEALTH; health is kept, but never above it.
    /// </summary>
    public void SetHealth(int max)
    {
        maxhealth = max;
        if (health > maxhealth)
            health = maxhealth;
    }

    public void ComeBackToLife(int h)
    {
        DEAD = false;
        health = h;
        stuntimer = 0;
    }
}
