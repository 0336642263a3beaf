using UnityEngine;
using System.Collections;

/// <summary>
/// Gravity and forward speed stay zero until StartFlapping. ActionUpdate then moves the bird every
/// frame while Global.gamePlaying is true.
/// </summary>
public class BeoController : MonoBehaviour {

    public float speed;
    public float sideSpeed; // speed when moving left and right
    public float sideRange; // move range of camera when moving left and right
    public float rotSpeed;
    public float gravity;
    public float jumpForce;
    public float maxHeight; // max height beo can fly
    public float maxVelocityY; // don't let the beo rocket too high
    public float minVelocityY; // increase falling speed
    public bool Accelerometer;
    bool canFlap = true;
    
    public float curSpeed; // our current speed
    float curRotSpeed; // current rotation speed
    float curSideSpeed; // current moving to the sides speed
    
    Transform _transform; // our cached transform
    Rigidbody _rigidBody; // our cached Rigidbody
    Animator _animator;
    public static BeoController instance;
    
    void Awake()
    {
        instance = this;

        _transform = transform;
        _rigidBody = rigidbody;
        _animator = GetComponent<Animator>();
    }
    
    void Start() 
    {
        // set our current speeds to 0; prevent bides from flying at the beginning
        curSpeed = 0;
        curRotSpeed = 0;
        curSideSpeed = 0;

        // prevent beo from falling at the beginning
        Physics.gravity = Vector3.zero;
    }

    public void StartFlapping()
    {
        EnableGravity();
        EnableSpeed();

        // our game loop
        StartCoroutine("ActionUpdate");
    }
    
    public IEnumerator ActionUpdate()
    {
        // Exits on the first frame gamePlaying is false, so a new run needs StartFlapping again.
        while (Global.gamePlaying)
        {
            // Flap when receive touch
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
            {
                if (canFlap) Flap();
            }
            
            // Move forward
            Vector3 moveDirection = transform.TransformDirection(Vector3.forward * curSpeed);
            _transform.Translate(moveDirection * Time.deltaTime);
            
            // Side Movement
            float moveX = Input.GetAxis("Horizontal") + Input.acceleration.x;
            // Keyboard Horizontal is summed with tilt, so neither steers unless Accelerometer is
            // set.
            if (moveX != 0 && Accelerometer)
            {
                _transform.Translate(Vector3.right * moveX * curSideSpeed * Time.deltaTime);
                
                // restrict the sides that beo can fly off screen
                if (_transform.position.x > sideRange)
                {
                    _transform.position = new Vector3(sideRange, _transform.position.y, _transform.position.z);
                }
                else if (_transform.position.x < -sideRange)
                {
                    _transform.position = new Vector3(-sideRange, _transform.position.y, _transform.position.z);   
                }

                // Rolls the bird around z against the steer direction; lerping by Time.deltaTime
                // eases the tilt in over several frames.
                _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.Euler(new Vector3(0, _transform.rotation.eulerAngles.y, curRotSpeed * -moveX)), Time.deltaTime); 
            }
            else
            {
                // With no input, it moves halfway back to level each frame, so a 20° roll becomes
                // about 10°, then about 5°.
                _transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.identity, 0.5f);
            }

            // limit upward speed when flying up too quickly
            if(_rigidBody.velocity.y > maxVelocityY)
            {
               _rigidBody.velocity = new Vector3(_rigidBody.velocity.x, maxVelocityY, _rigidBody.velocity.z);
            }

            _animator.SetFloat("velocity_y", _rigidBody.velocity.y);
            yield return null;
        }
    }

    public void Flap()
    {
        if (Global.gamePlaying)
        {
            _rigidBody.AddForce(Vector3.up * jumpForce);
            SoundManager.instance.PlayingSound("Flap");
        }
    }
    
    public void EnableGravity()
    {
        // Physics.gravity is scene-wide, so this affects every rigidbody. gravity must be negative
        // for the bird to fall.
        Physics.gravity = new Vector3(0, gravity, 0);
    }

    public void DisableGravity()
    {
        Physics.gravity = new Vector3(0, -0.01f, 0);
    }
    
    public void EnableSpeed()
    {
        curSpeed = speed;
        curRotSpeed = rotSpeed;
        curSideSpeed = sideSpeed;
    }

    public void DisableSpeed()
    {
        curSpeed = 0;
        curRotSpeed = 0;
        curSideSpeed = 0;
    }
    
    public void Hit(int fallType)
    {
        // Gravity stays on, so the bird keeps falling after a hit.
        DisableSpeed();
        _animator.SetInteger("fall_type", fallType); // diving if fallType = 1
    }
    
    public void EnableFlap()
    {
        canFlap = true;
    }
    
    public void DisableFlap()
    {
        canFlap = false;
    }
    
    public void Freeze()
    {
        // UnFreeze restores flap, gravity and speed but not velocity or rotation.
        _rigidBody.velocity = Vector3.zero;
        _transform.rotation = Quaternion.identity; // 0 degree

        DisableFlap();
        DisableGravity();
        DisableSpeed();
    }
    
    public void UnFreeze()
    {
        EnableFlap();
        EnableGravity();
        EnableSpeed();
    }
    
    public void Speaking()
    {
        _animator.SetBool("speaking", true);
    }
    
    public void StopSpeaking()
    {
        _animator.SetBool("speaking", false);
    }
    
    public void Reset()
    {
        // Leaves curSpeed and canFlap as they were.
        _transform.position = Vector3.zero;
        _transform.rotation = Quaternion.identity; // 0 degree
        DisableGravity();
        _rigidBody.velocity = Vector3.zero;
        _rigidBody.angularVelocity = Vector3.zero;
        _animator.SetInteger("fall_type", 0);
    }

    public void DisableAngularVelocity()
    {
        _rigidBody.angularVelocity = Vector3.zero;
    }
}
