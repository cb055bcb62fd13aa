/*
 * Moves an object back and forth around its starting local position each physics step,
 * horizontally at moveSpeed and vertically at moveSpeedY. It reverses on reaching 0.1 from a range
 * limit. A speed of zero or less switches that axis off, constantMovement false holds it in place,
 * and flip mirrors the sprite to face the current direction.
 */
using UnityEngine;

public class MovingUIElement : MonoBehaviour
{

    public float upRangeY;
    public float downRangeY;
    public bool flip;
    public bool movingUp;
    public bool movingLeft;
    public Vector3 startPos;
    Vector3 lastPos;
	public float moveSpeedY;
    public float moveSpeed = 0.01f;
    public float rightRangeX = 0.1f;
	public float leftRangeX = 0.1f;
	public bool constantMovement = true;

    void Start()
    {
        // Ranges are measured from this position, so moving the object before Start shifts the
        // whole path.
        startPos = transform.localPosition;
        lastPos = transform.localPosition;
    }

    void FixedUpdate()
    {
		
        lastPos = transform.localPosition;
		if(moveSpeedY > 0)
		{
			handleVerticalMovement();
		}
		
		if(moveSpeed > 0){
			handleHorizontalMovement();
		}
    }
	
	private void handleHorizontalMovement()
	{
		if(movingLeft)
        {
			if(constantMovement)
			{
			if(flip)
            {
                GetComponent<SpriteRenderer>().flipX = false;
              
            }
			moveLeft();
			}
        }
		else
        {
			if(constantMovement)
			{
				if(flip)
				{
					GetComponent<SpriteRenderer>().flipX = true;
				}
				moveRight();
			}
            
        }
	}
	
	private void handleVerticalMovement()
	{
		if(movingUp)
		{
			if(constantMovement)
            moveUp();
		}
		else
		{
			if(constantMovement){
				moveDown();
            }
		}
	}
	
	private void moveDown()
	{		
        transform.localPosition += new Vector3(0, -moveSpeedY, 0);
        // With startPos.y 0 and downRangeY 1, it turns on the first step below y -0.9.
        if (transform.localPosition.y - (startPos.y - downRangeY) < 0.1f)
        {
            movingUp = true;
        }
	}
	
	private void moveUp(){
		transform.localPosition += new Vector3(0,moveSpeedY,0);
        if(startPos.y + upRangeY - transform.localPosition.y < 0.1f)
		{
			movingUp = false;
		}
	}
    

    private void moveLeft()
    {
        transform.localPosition += new Vector3(-moveSpeed, 0, 0);
        // Turns right once x drops below startPos.x - leftRangeX + 0.1; with leftRangeX 1, that is
        // 0.9 left of the start.
        if ((transform.localPosition.x - startPos.x + leftRangeX  < 0.1f))
        {
            movingLeft = false;
        }
    }

    private void moveRight()
    {
        transform.localPosition += new Vector3(moveSpeed, 0, 0);
        if ((startPos.x + rightRangeX - transform.localPosition.x < 0.1f))
        {
            movingLeft = true;
        }
    }
}
