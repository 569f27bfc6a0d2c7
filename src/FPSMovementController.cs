/*
 * Moves the first-person player on the grid from keyboard or a touch joystick and keeps its
 * GridManager entry in step. Each Update removes the player from the grid and has MovementChange
 * turn input into an updated newPosition. It then either hands the offset to a NavMeshAgent or
 * pushes newPosition out of enemy spheres and wall squares with ValidateAndModifiyDirection and
 * CalculateBlockedPair. Height comes from the sampled ground plus offsetHeight and a head bob
 * curve, and the player is added back to the grid. The static Singleton is set in Start and read
 * by WeaponMovement.
 */
using System;
using UnityEngine;

public class FPSMovementController : MonoBehaviour
{

    /// <summary>
    /// Touch state kept across frames: firstTouch resets when the finger lifts, and deltaDistance
    /// accumulates drag, capped in MovementChange.
    /// </summary>
    public class TouchExtended
    {
        public UIJoystick controller;
        public bool firstTouch = true;
        public Vector2 intialTouchDelta;
        public float deltaDistance;
    }

    public NavMeshAgent playerControlledAgent;
    public HumanActions actions;
    public float moveSpeed = 3;
    public float backwardsMoveSpeed = 1;
    public float sizeRadius = .5f;

    /// <summary>
    /// Normalized speed from 0 to 1 that scales moveSpeed or backwardsMoveSpeed; it ramps up with
    /// input and decays without it.
    /// </summary>
    public float currentSpeed;

    /// <summary>
    /// Seconds spent moving since WeaponMovement last returned a sway.
    /// </summary>
    private float moveTimer;
    public float walkWeaponMoveFrequency = 0.6f;
    public float headBobFactor = 0.1f;
    /// <summary>
    /// By default the curve rises from 0.5 to 1.5 over one second; times headBobFactor 0.1 that
    /// adds 0.05 to 0.15 of height.
    /// </summary>
    public AnimationCurve headMovementWalkY = new AnimationCurve(new Keyframe(0, .5f), new Keyframe(1, 1.5f));
    private float headMovementTime = 0;
    /// <summary>
    /// Accumulated keyboard heading; its length is the keyboard speed, and it shrinks while
    /// coasting.
    /// </summary>
    private Vector3 lastMovementDir = Vector3.zero;

    /// <summary>
    /// Target position for this frame, built up by MovementChange and corrected by the collision
    /// passes; y is forced to 0 in the grid path.
    /// </summary>
    public Vector3 newPosition;
    public UIJoystick touchControllerMovement;
    private TouchExtended movement;
    public float offsetHeight;

    public static FPSMovementController Singleton;

    /// <summary>
    /// Reading this has a side effect. Once moveTimer passes walkWeaponMoveFrequency, it resets the
    /// timer and returns a random sway with x from -1 to 0.1 and y from -1 to -0.5; otherwise it
    /// returns zero. Only the first reader after each interval sees the sway.
    /// </summary>
    public static Vector2 WeaponMovement
    {
        get
        {
            if (FPSMovementController.Singleton.moveTimer > FPSMovementController.Singleton.walkWeaponMoveFrequency)
            {
                FPSMovementController.Singleton.moveTimer = 0;
                return new Vector2(UnityEngine.Random.Range(-1, 0.1f), UnityEngine.Random.Range(-1, -0.5f));
            }
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Centre of the square the player stands in, set in Update; CalculateBlockedPair uses it to
    /// tell which side a wall pair lies on.
    /// </summary>
    Vector3 gridCenter;

    // Use this for initialization
    void Start()
    {
        FPSMovementController.Singleton = this;
        if (this.actions == null)
        {
            this.actions = this.gameObject.GetComponent<HumanActions>();
        }

        if (touchControllerMovement != null)
        {
            this.movement = new TouchExtended();
            this.movement.controller = this.touchControllerMovement;
        }

        this.newPosition = this.transform.position;

        // Registers the player on its grid square and as a Human target of radius sizeRadius.
        GridManager.Singleton.AddGameObjectToLocation(this.gameObject.transform.position, this.gameObject);
        GridManager.AddObject(Globals.TargetType.Human, this.gameObject, this.sizeRadius);
    }

    public float acceleration = 5;
    public float deAcceleration = 5;
    public bool moving = false;
    private float movementFactor;

    // Update is called once per frame
    void Update()
    {
        SniperMouse.Singleton.maximumX = 360;
        SniperMouse.Singleton.minimumX = -360;

        // Removed before moving and added back at the end of Update, so the grid entry follows the
        // new position.
        GridManager.Singleton.RemoveGameObjectFromGrid(this.transform.gameObject);
        this.MovementChange(this.movement);

        if (playerControlledAgent != null)
        {
            newPosition.y = this.transform.position.y;
            // The agent gets only the horizontal offset because newPosition.y is matched to the
            // current height first; newPosition is then resynced to where the agent ended.
            playerControlledAgent.Move(newPosition - this.transform.position);
            newPosition = this.transform.position;
        }
        else
        {
            GridSquare currentSquare;
            if (GridManager.GetSquare(this.transform.position, out currentSquare))
            {
                gridCenter = GridManager.GridPositionToWorldPosition(currentSquare.X, currentSquare.Y);
                gridCenter.y = 0;
                // Each pass may push newPosition again. Up to 10 passes run, stopping early when
                // one returns true, meaning no further correction was needed.
                for (int i = 0; i < 10; i++)
                {
                    if (this.ValidateAndModifiyDirection(currentSquare))
                    {
                        break;
                    }
                }
            }

            newPosition.y = 0;

            // A target that still lands on a blocked square is discarded, and the player stays
            // put.
            if (!GridManager.IsLocationBlocked(newPosition))
            {
                this.transform.position = newPosition;
            }
            else
            {
                newPosition = this.transform.position;
            }
        }

        Vector3 newpos = this.transform.position;

        float height = Globals.SampleHeight(this.transform.position) + offsetHeight;
        if (this.moving || this.headMovementTime > 0.01f)
        {
            // Past the last key the time wraps to 0, making the curve loop; speed scales bob rate
            // through movementFactor, and once stopped the bob runs at full rate to the wrap.
            if (this.headMovementWalkY.LastKeyFrameTime() < this.headMovementTime)
            {
                this.headMovementTime = 0;
            }
            else
            {
                this.headMovementTime += Time.deltaTime * (this.moving ? this.movementFactor : 1f);
            }
            height += headMovementWalkY.Evaluate(this.headMovementTime) * this.headBobFactor;
        }

        newpos.y = height;
        this.transform.position = newpos;

        GridManager.Singleton.AddGameObjectToLocation(this.transform.position, this.transform.gameObject);
    }

    /// <summary>
    /// Returns true when newPosition needed no wall push and every wall pair check passed. Returns
    /// false when it was moved and should be checked again.
    /// </summary>
    public bool ValidateAndModifiyDirection(GridSquare square)
    {
        
        foreach (GridManager.SphereObject sphere in GridManager.Enemies)
        {

            Vector3 spherePos = sphere.gameObject.transform.position;
            spherePos.y = 0;
            float distance = Vector3.Distance(newPosition, spherePos);
            // Example: with enemy radius 0.5 and sizeRadius 0.5, a newPosition 0.6 from the enemy
            // centre is moved along the same line to exactly 1.0 away.
            if (distance < sphere.radius + this.sizeRadius)
            {
                Vector3 normalisedSpherePath = newPosition - spherePos;
                normalisedSpherePath.Normalize();
                Vector3 pathOutSidePerimeter = (normalisedSpherePath * (sphere.radius + this.sizeRadius)) + spherePos;

                //Increase the magnitude of the direction so the player doesn't get locked in one position
                this.newPosition = pathOutSidePerimeter;
            }
        }

        
        Vector3 pathOutFromCenter = this.newPosition - this.transform.position;
        pathOutFromCenter.y = 0;

        if (pathOutFromCenter.magnitude < 0.01f)
        {
            return true;
        }
        
        // Slots follow the loop order: 0 to 2 are the row below (x -1, 0, 1), 3 is left, 4 is
        // right, and 5 to 7 are the row above. Only wall squares are stored; the other slots stay
        // null.
        GridSquare[] surroundingSquares = new GridSquare[8];
        bool sameSquare = true;
        int blockedLocationCount = 0;
        int n = 0;
        for (int y = -1; y <= 1; y++)
        {
            for (int x = -1; x <= 1; x++)
            {
                if (x == 0 && y == 0)
                {
                    continue;
                }

                GridSquare surroundingSquare;
                if (GridManager.Singleton.TryGetSquare(square.X + x, square.Y + y, out surroundingSquare))
                {
                    if (surroundingSquare.IsWall)
                    {
                        surroundingSquares[n] = surroundingSquare;
                        Vector3 surroundingVector = GridManager.GridPositionToWorldPosition(surroundingSquare.X, surroundingSquare.Y);
                        surroundingVector.y = 0;
                        this.newPosition.y = 0;
                        float boundarySize = Globals.GridSpacing * 1.0f;
                        blockedLocationCount++;
                        // A wall centre within one GridSpacing pushes newPosition out to exactly
                        // that distance along the line from the wall centre.
                        if (Vector3.Distance(this.newPosition, surroundingVector) <= boundarySize)
                        {
                            Vector3 normalisedBlockedPath = this.newPosition - surroundingVector;
                            normalisedBlockedPath.Normalize();
                            Vector3 pathOutSidePerimeter = (normalisedBlockedPath * boundarySize) + surroundingVector;

                            //Increase the magnitude of the direction so the player doesn't get locked in one position
                            this.newPosition = pathOutSidePerimeter;

                            sameSquare = false;
                        }
                    }
                }
                // Counted for every neighbour, found or not, so slot numbers keep the fixed
                // layout.
                n++;
            }
        }

        // The eight checks below pair neighbouring slots around the ring: (0,1), (1,2), (0,3),
        // (2,4), (3,5), (4,7), (5,6), (6,7). Any pair that changes newPosition ends the pass with
        // false.
        if (surroundingSquares[0] != null && surroundingSquares[1] != null)
        {
            bool pairCheck1 = this.CalculateBlockedPair(surroundingSquares[0], surroundingSquares[1]);
            if (!pairCheck1)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck1;
            }
        }

        if (surroundingSquares[1] != null && surroundingSquares[2] != null)
        {
            bool pairCheck2 = this.CalculateBlockedPair(surroundingSquares[1], surroundingSquares[2]);
            if (!pairCheck2)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck2;
            }
        }

        if (surroundingSquares[0] != null && surroundingSquares[3] != null)
        {
            bool pairCheck3 = this.CalculateBlockedPair(surroundingSquares[0], surroundingSquares[3]);
            if (!pairCheck3)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck3;
            }
        }

        if (surroundingSquares[2] != null && surroundingSquares[4] != null)
        {
            bool pairCheck4 = this.CalculateBlockedPair(surroundingSquares[2], surroundingSquares[4]);
            if (!pairCheck4)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck4;
            }
        }

        if (surroundingSquares[3] != null && surroundingSquares[5] != null)
        {
            bool pairCheck5 = this.CalculateBlockedPair(surroundingSquares[3], surroundingSquares[5]);
            if (!pairCheck5)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck5;
            }
        }

        if (surroundingSquares[4] != null && surroundingSquares[7] != null)
        {
            bool pairCheck6 = this.CalculateBlockedPair(surroundingSquares[4], surroundingSquares[7]);
            if (!pairCheck6)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck6;
            }
        }

        if (surroundingSquares[5] != null && surroundingSquares[6] != null)
        {
            bool pairCheck7 = this.CalculateBlockedPair(surroundingSquares[5], surroundingSquares[6]);
            if (!pairCheck7)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck7;
            }
        }

        if (surroundingSquares[6] != null && surroundingSquares[7] != null)
        {
            bool pairCheck8 = this.CalculateBlockedPair(surroundingSquares[6], surroundingSquares[7]);
            if (!pairCheck8)
            {
                return false;
            }

            if (sameSquare)
            {
                sameSquare = pairCheck8;
            }
        }



        // Stays true only if no wall push happened and every pair check returned true.
        return sameSquare;
    }

    /// <summary>
    /// Treats two wall squares as one wall face and stops newPosition crossing a plane one
    /// GridSpacing from their midpoint. Returns false after snapping newPosition onto that plane,
    /// and true when no correction applies.
    /// </summary>
    public bool CalculateBlockedPair(GridSquare s1, GridSquare s2)
    {

        Vector3 v1 = GridManager.GridPositionToWorldPosition(s1.X, s1.Y);
        Vector3 v2 = GridManager.GridPositionToWorldPosition(s2.X, s2.Y);
        Vector3 midBlockedPath = (v1 + v2) * 0.5f;
        midBlockedPath.y = 0;
        newPosition.y = 0;
        Vector3 path = v2 - v1;
        path.Normalize();
        Vector3 normal = Vector3.zero;
        // Both walls to the right give left, both to the left give right, and both at lower z give
        // forward, so in these cases the normal points back toward gridCenter. Any other layout
        // gives back.
        if (v1.x > gridCenter.x && v2.x > gridCenter.x)
        {
            normal = Vector3.left;
        }
        else if (v1.x < gridCenter.x && v2.x < gridCenter.x)
        {
            normal = Vector3.right;
        }
        else if (v1.z < gridCenter.z && v2.z < gridCenter.z)
        {
            normal = Vector3.forward;
        }
        else
        {
            normal = Vector3.back;
        }

        Vector3 norm = normal;
        float boundarySize = Globals.GridSpacing * 1.0f;
        Vector3 planeCenter = midBlockedPath + norm * boundarySize;
        Plane extendedWallBoundary = new Plane(norm, planeCenter);
        Vector3 thisPosition = this.transform.position;
        thisPosition.y = 0;
        float distance = 0;
        // Being on the same side as v1 means the player already stands on the wall's side of the
        // plane, so newPosition is projected along the normal onto the plane.
        if (extendedWallBoundary.SameSide(thisPosition, v1))
        {
            Ray r = new Ray(newPosition, norm);
            if (extendedWallBoundary.Raycast(r, out distance))
            {
                //At this distance the player would of broken the boundary
                Vector3 updatedPosition = newPosition + norm * distance;
                // Compares the squared distance from the plane centre with GridSpacing itself. For
                // example, with GridSpacing 2, a point 1.5 away (2.25) counts as past the wall
                // face and gets no correction.
                if ((updatedPosition - planeCenter).sqrMagnitude > Globals.GridSpacing)
                {
                    return true;
                }
                else
                {
                    newPosition = updatedPosition;
                    return false;
                }


            }
        }
        else
        {
            // From the open side, the step from the current position to newPosition is first
            // tested for crossing the plane.
            Ray r = new Ray(thisPosition, newPosition - thisPosition);
            if (extendedWallBoundary.Raycast(r, out distance))
            {
                Vector3 crossOverPosition = thisPosition + (distance * r.direction.normalized);
                if ((crossOverPosition - planeCenter).sqrMagnitude > Globals.GridSpacing)
                {
                    return true;
                }

                r = new Ray(newPosition, norm);
                if (extendedWallBoundary.Raycast(r, out distance))
                {
                    Vector3 updatedPosition = newPosition + norm * distance;

                    if ((updatedPosition - planeCenter).sqrMagnitude > Globals.GridSpacing)
                    {
                        return true;
                    }
                    else
                    {
                        newPosition = updatedPosition;
                        return false;
                    }

                }
            }
        }


        return true;
    }

    /// <summary>
    /// Turns touch or WASD input into currentSpeed, the moving flag and a horizontal step added to
    /// newPosition in the player's facing frame.
    /// </summary>
    public void MovementChange(TouchExtended touchController)
    {
        bool backwards = false;
        Vector3 movementDirection = Vector3.zero;
        this.moving = false;
        bool touch = false;

        if (touchController != null && touchController.controller.IsFingerDown())
        {
            if (touchController.firstTouch)
            {
                touchController.intialTouchDelta = touchController.controller.deltaMove;
                touchController.firstTouch = false;
                touchController.deltaDistance = 0;

            }

            touchController.controller.accumulatedDelta = true;

            Vector2 delta = touchController.controller.deltaMove;
            // Drag length times 8 sets the stick speed, capped at 1; a delta of 0.05 gives 0.4. A
            // zero delta leaves currentSpeed unchanged, so speed then decays in the coasting
            // branch below.
            float dotFactor = delta.magnitude * 8f;
            touchController.deltaDistance += delta.magnitude;
            touchController.deltaDistance = Mathf.Min(Globals.GridSpacing * 2f, touchController.deltaDistance);
            float stickSpeed = Mathf.Min(dotFactor, 1.0f);

            if (stickSpeed > 0)
            {
                this.currentSpeed = stickSpeed;
            }


            touch = true;
            delta.Normalize();
            movementDirection = new Vector3(delta.x, 0.0f, delta.y);
            // Any downward drag selects backwardsMoveSpeed.
            if (delta.y < -0.001f)
            {
                backwards = true;
            }
        }
        else
        {
            if (touchController != null)
            {
                touchController.firstTouch = true;
            }

            // W assigns and the other keys add. Because W is checked first, this equals summing
            // all four, and opposite keys cancel.
            if (Input.GetKey(KeyCode.W))
            {
                movementDirection = Vector3.forward;
            }
            if (Input.GetKey(KeyCode.S))
            {
                movementDirection += Vector3.back;
                // S sets backwards even while W is held, so the backwards speed applies.
                backwards = true;
            }
            if (Input.GetKey(KeyCode.A))
            {


                movementDirection += Vector3.left;
            }
            if (Input.GetKey(KeyCode.D))
            {
                movementDirection += Vector3.right;
            }
        }

        if (movementDirection != Vector3.zero || this.currentSpeed > 0.00001f)
        {
            if (Mathf.Abs(movementDirection.x) > 0.01f || Mathf.Abs(movementDirection.z) > 0.01f)
            {
                // Example: acceleration 5 with 0.02 s frames adds 0.02 per frame, so keyboard
                // speed reaches the cap of 1 after about 50 frames.
                Vector3 acceleratedDirection = movementDirection * acceleration * Time.deltaTime * 0.2f;
                lastMovementDir += acceleratedDirection;
                if (!touch)
                {
                    this.currentSpeed = lastMovementDir.magnitude;
                }

                if (this.currentSpeed > 1.0f)
                {
                    lastMovementDir.Normalize();
                    this.currentSpeed = 1.0f;
                }

                this.moving = true;
                this.moveTimer += Time.deltaTime;
                if (!touch)
                {
                    movementDirection = lastMovementDir;
                }
                else
                {
                    // Touch replaces the heading outright instead of accumulating it.
                    lastMovementDir = movementDirection;
                }
            }
            else
            {
                this.moving = true;
                // While coasting, speed falls by deAcceleration per second, and the heading is
                // scaled by the new speed every frame, so it shrinks faster than linearly. With
                // speed 1, deAcceleration 5 and a 0.02 s frame, speed drops to 0.9.
                this.currentSpeed -= deAcceleration * Time.deltaTime;
                lastMovementDir *= currentSpeed;
                movementDirection = lastMovementDir;
            }

            this.currentSpeed = Mathf.Clamp01(currentSpeed);

            this.movementFactor = this.currentSpeed;

            // Falls back to forward so a fully decayed heading still normalizes to a unit
            // direction.
            if (movementDirection == Vector3.zero)
            {
                movementDirection = Vector3.forward;
            }

            movementDirection.Normalize();
            // Converts from local to world space by the player's rotation; only x and z are
            // applied below.
            movementDirection = this.transform.TransformDirection(movementDirection);
            if (backwards)
            {
                newPosition.x += movementDirection.x * Time.deltaTime * backwardsMoveSpeed * currentSpeed;
                newPosition.z += movementDirection.z * Time.deltaTime * backwardsMoveSpeed * currentSpeed;
            }
            else
            {
                // Example: moveSpeed 3, currentSpeed 1 and a 0.02 s frame move 0.06 units.
                newPosition.x += movementDirection.x * Time.deltaTime * moveSpeed * currentSpeed;
                newPosition.z += movementDirection.z * Time.deltaTime * moveSpeed * currentSpeed;
               
            }
        }

        

    }
}
