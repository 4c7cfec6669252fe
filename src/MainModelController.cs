/*
 * Gives a model the same input-driven movement, crouch, jump and invulnerability window as the
 * player controller, but the model loops its animation and plays no injury sound.
 */
using UnityEngine;

public class MainModelController : MonoBehaviour {
	public float speed = 10.0F;
	public float rotateSpeed = 3.0F;
	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F; // "set equal to ~20 for consistency with unity defaults"
	private float falling;
	private Vector3 moveDirection = Vector3.zero; 
	private bool crouching;
	public float crouchingSpeed = 4.0f;
	public float invulnerablePeriod = 2.0f;
	private float lastInjury;
	private CharacterController controller;
	private BoxCollider boxcollider;
	
	private Color originalColor;
	private Color transparentColor;
	
	// Use this for initialization
	void Start () {
		if(gameObject.GetComponent<BoxCollider>() == null) {
			gameObject.AddComponent<BoxCollider>();
		}
		
		// The default animation starts at once and loops for as long as the object lives.
		animation.Play();
		animation.wrapMode = WrapMode.Loop;
		
		controller = GetComponent<CharacterController>();
		boxcollider = gameObject.GetComponent<BoxCollider>();
		// Keeps the model's box collider from blocking its own CharacterController, which must
		// already be present.
		Physics.IgnoreCollision(controller, boxcollider);
		
		// The transparent shader makes the half alpha set during invulnerability visible.
		gameObject.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		originalColor = gameObject.renderer.material.color;
		transparentColor = new Color(gameObject.renderer.material.color.r, gameObject.renderer.material.color.g, gameObject.renderer.material.color.b, 150);	 
	}
	
	// Update is called once per frame
	void Update()  {
		if(isVulnerable()) {
			gameObject.renderer.material.color = new Color(1,1,1,1); 
		} else {
			gameObject.renderer.material.color = new Color(1,1,1,.5f);
		}
		
		
		// Handle crouching
		if(Input.GetButtonDown("Crouch") && controller.isGrounded) {
			crouching = !crouching;
			if(crouching) {
				// Crouch halves each scale axis; standing moves up along local up by the halved
				// height, then doubles the scale back.
				controller.transform.localScale = controller.transform.localScale - new Vector3(controller.transform.localScale.x/2,controller.transform.localScale.y/2,controller.transform.localScale.z/2);
			} else {
				controller.transform.Translate(new Vector3(0, controller.transform.localScale.y, 0));
				controller.transform.localScale = controller.transform.localScale + new Vector3(controller.transform.localScale.x,controller.transform.localScale.y,controller.transform.localScale.z);
			}
		}
		
		moveDirection = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
		moveDirection = transform.TransformDirection(moveDirection);
		
		if(!crouching) {
			moveDirection *= speed;
		} else {
			moveDirection *= crouchingSpeed;
		}
		
		if(controller.isGrounded) {
			// Jump or zero vertical speed is set only when grounded; gravity then lowers it every
			// frame, in the air too.
			falling = Input.GetButton("Jump") ? jumpSpeed : 0;
		}
		falling -= gravity * Time.deltaTime;
		moveDirection.y = falling;
		
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	public bool isVulnerable() {
		// lastInjury starts at zero here, so the model stays invulnerable until Time.time passes
		// invulnerablePeriod, two seconds by default.
		return (Time.time - lastInjury) > invulnerablePeriod;
	}
	
	public void injure() {
		lastInjury = Time.time;
	}
}
