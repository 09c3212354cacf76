using UnityEngine;

public class Couch : MonoBehaviour {

    public System.Action CouchLanded;

    [HideInInspector] public Transform groundCheck;
    [HideInInspector] public Animator animator;
    [HideInInspector] public bool isGrounded = false;
    

    /// <summary>
    /// Get a reference to the Animator component in Start
    /// </summary>
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Check if the Couch is on the ground
    /// </summary>
    void Update()
    {
        // The mask holds only the Ground layer's bit; groundCheck must be assigned before the
        // first frame.
        isGrounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground"));
    }

    /// <summary>
    /// Check if the Couch has landed
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Matched by object name, so renaming these objects stops landing.
        if (collision.collider.name == "GroundCollider" ||  collision.collider.name == "PartyBus" )
        {
            animator.SetBool("isJumping", false);
            // Called without a null check, so a listener must subscribe before the first landing.
            CouchLanded();
            if (collision.collider.name == "PartyBus" ) {
                CouchGameManager.Instance.ShowKillScreenCongrats();
            }
        }
    }

}
