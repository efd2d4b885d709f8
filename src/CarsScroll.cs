using UnityEngine;
using System.Collections;

/// <summary>
/// Handles controls on select car screen, such as scroll to left and right, car rotation and nitro indicator placing
/// </summary>
public class CarsScroll : MonoBehaviour, ITouchListener
{
    /// <summary>
    /// Transfrom, which represet position of cars
    /// </summary>
    public Transform carsPositionTransform;
    /// <summary>
    /// Scrolling to left or right.
    /// </summary>
    private bool scrolling;
    /// <summary>
    /// Current cars transform.
    /// </summary>
    private Transform currentCar;
    /// <summary>
    /// If scrolling are in progress, this transform represent juggling car to appear to the right side
    /// instead of left.
    /// </summary>
    private Transform nextCar;
    /// <summary>
    /// Callback after cars were scrolled.
    /// </summary>
    private CarsScrollCallback finishCallback;
    /// <summary>
    /// Transform to rotate on horizontal scroll. Used to control rotating object.
    /// </summary>
    public Transform transformToRotate;
    /// <summary>
    /// Object with nitro indicator.
    /// </summary>
    public Transform nitro;
    /// <summary>
    /// Initial position of nitro object.
    /// </summary>
    private Vector3 nitroInitPosition;
    /// <summary>
    /// Target nitro position to scroll.
    /// </summary>
    private Vector3 nitroTargetPosition;
    /// <summary>
    /// Whether nitro scrolling proccess is in progress.
    /// </summary>
    private bool nitroCoroutineStarted;
    /// <summary>
    /// Width between two cars.
    /// </summary>
    public float carsScrollOfset = 40f;
    /// <summary>
    /// Global speed of scrolling.
    /// </summary>
    public float scrollSpeed = 80f;
    /// <summary>
    /// Direction of scrolling.
    /// </summary>
    private Vector3 scrollDirection = Vector3.forward;
    /// <summary>
    /// Angle in degrees after user made horizontal scroll to decide which car is selected.
    /// </summary>
    public float fixedAngle = 40f;
    /// <summary>
    /// Speed of car rotation when scrolling around vertical axis.
    /// </summary>
    public float rotationSpeed = 0.3f;
    /// <summary>
    /// Speed of car rotation after user end scroll around vertical axis (autorotation process).
    /// </summary>
    public float autorotationSpeed = 180f;
    /// <summary>
    /// Whether user can make scroll or should automatically select car.
    /// </summary>
    private bool allowRotations = true;
    /// <summary>
    /// Offset for nitro indicator when its disappears.
    /// </summary>
    public Vector3 nitroOffset = new Vector3(0f, 0f, 20f);
    /// <summary>
    /// Speed of moving.
    /// </summary>
    public float nitroSpeed = 40f;

    /// <summary>
    /// Stores initial nitro position.
    /// </summary>
    private void Awake()
    {
        // The indicator starts pushed out by the offset, hidden until EnableNitro brings it in.
        if (nitro != null)
        {
            nitroInitPosition = nitro.position;
            nitro.position = nitroInitPosition + nitroOffset;
        }
    }

    /// <summary>
    /// Creates car on prefab creation.
    /// </summary>
    /// <param name="carNumber"></param>
    /// <param name="position">Position in the world.</param>
    /// <param name="rotation">Rotation in the world.</param>
    /// <returns>Created car transform (root object)</returns>
    private Transform CreateCar(int carNumber, Vector3 position, Quaternion rotation)
    {
        CarSetup carSetup = PlayerProfile.Current.LoadCarSetup(carNumber);
        GameObject o = carSetup.CreateCar(position, rotation);
        // Only garage mode is needed here, so the tricks detector is removed.
        o.GetComponent<ZombieOne>().SetGarageMode();
        // Bodies start kinematic so the new car does not fall or drift during the scroll.
        SetRigidbodyIsKinematic(o, true);
        Destroy(o.GetComponent<TricksDetector>());
        return o.transform;
    }

    /// <summary>
    /// Set is kinematic property of all rigidbodies in the child objects.
    /// </summary>
    /// <param name="gameObject">Game object to search all rigidbodies.</param>
    /// <param name="flag">Value of isKinematic property to set.</param>
    private void SetRigidbodyIsKinematic(GameObject gameObject, bool flag)
    {
        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rigidbody in rigidbodies)
        {
            rigidbody.isKinematic = flag;
        }
    }

    /// <summary>
    /// Initialize cars on prefab creation. Sets root object to cars positiong transform.
    /// Starts coroutine for initializing with delay.
    /// </summary>
    /// <param name="carNumber">Number of the car, which should be initializated</param>
    public void Init(int carNumber)
    {
        currentCar = CreateCar(carNumber, carsPositionTransform.position, carsPositionTransform.rotation);
        currentCar.parent = carsPositionTransform;
        StartCoroutine(InitDelay());
    }

    /// <summary>
    /// Initializes process with delay (1 second).
    /// It is needed, because of wheels initial positioning.
    /// </summary>
    /// <returns></returns>
    private IEnumerator InitDelay()
    {
        // Physics runs for one second so the wheels can settle, then the car is frozen again.
        SetRigidbodyIsKinematic(currentCar.gameObject, false);
        yield return new WaitForSeconds(1f);
        SetRigidbodyIsKinematic(currentCar.gameObject, true);
        yield return null; 
    }

    /// <summary>
    /// Scroll to left (to the next car in the player profile).
    /// </summary>
    /// <param name="carNumber">Number of next car which should be selected.</param>
    /// <param name="finishCallback">Callback after scrolling finished</param>
    public void ScrollLeft(int carNumber, CarsScrollCallback finishCallback)
    {
        // The next car appears one car width ahead and both slide back by that width.
        nextCar = CreateCar(carNumber, carsPositionTransform.position + scrollDirection * carsScrollOfset,
                            carsPositionTransform.rotation);
        this.finishCallback = finishCallback;
        StartCoroutine(ScrollCoroutine(-carsScrollOfset));
    }
    /// <summary>
    /// Scroll to right (to the previous car in the player profile).
    /// </summary>
    /// <param name="carNumber">Number of car which should be selected.</param>
    /// <param name="finishCallback">Callback after scrolling finished</param>
    public void ScrollRight(int carNumber, CarsScrollCallback finishCallback)
    {
        nextCar = CreateCar(carNumber, carsPositionTransform.position - scrollDirection * carsScrollOfset,
                            carsPositionTransform.rotation);
        this.finishCallback = finishCallback;
        StartCoroutine(ScrollCoroutine(carsScrollOfset));
    }

    /// <summary>
    /// Global scrolling coroutine.
    /// </summary>
    /// <param name="scrollOfset">Width of scrolling.</param>
    /// <returns></returns>
    private IEnumerator ScrollCoroutine(float scrollOfset)
    {
        scrolling = true;
        // Each step is capped at the remaining distance, so the loop ends at exactly zero.
        while (Mathf.Abs(scrollOfset) > 0f)
        {
            if (!GameManager.Paused)
            {
                float scroll = GameManager.Paused ? 0f : Mathf.Min(Mathf.Abs(scrollOfset), scrollSpeed * Time.deltaTime);
                if (scrollOfset > 0f)
                {
                    currentCar.position += scrollDirection * scroll;
                    nextCar.position += scrollDirection * scroll;
                    scrollOfset -= scroll;
                }
                else
                {
                    currentCar.position -= scrollDirection * scroll;
                    nextCar.position -= scrollDirection * scroll;
                    scrollOfset += scroll;
                }
            }
            yield return null;
        }
        // The old car is destroyed only after the slide ends; the new one takes its place and
        // parent.
        Destroy(currentCar.gameObject);
        currentCar = nextCar;
        currentCar.parent = carsPositionTransform;
        SetRigidbodyIsKinematic(currentCar.gameObject, false);
        nextCar = null;
        if (finishCallback != null)
        {
            // The callback runs while the new car settles, before scrolling is cleared.
            finishCallback();
        }
        yield return new WaitForSeconds(1f);
        SetRigidbodyIsKinematic(currentCar.gameObject, true);
        scrolling = false;
        yield return null;
    }

    /// <summary>
    /// Sets if user can make scrolls.
    /// If disallowed and is not automatically rotating, starts automacit coroutine.
    /// </summary>
    /// <param name="fix">Should it start automatic rotating process.</param>
    public void FixAngle(bool fix)
    {
        // Repeated calls with the same value do nothing, so only one autorotation starts.
        if (allowRotations == !fix) return;
        allowRotations = !fix;
        if (fix)
        {
            StartCoroutine(FixAngleCoroutine());
        }
    }

    /// <summary>
    /// Automatic rotating coroutine.
    /// Should be called after user made scrolling.
    /// Sets the fixed angle value to rotate.
    /// </summary>
    private IEnumerator FixAngleCoroutine()
    {
        float angle = transformToRotate.localRotation.eulerAngles.y;
        // DeltaAngle takes the short way round: from 350 to 40 it gives +50, not -310.
        float delta = Mathf.DeltaAngle(angle, fixedAngle);
        // The turn stops early if rotations are allowed again, but the angle below is still set to
        // fixedAngle.
        while (Mathf.Abs(delta) > 0f && !allowRotations)
        {
            if (!GameManager.Paused)
            {
                float d = Mathf.Min(Mathf.Abs(delta), autorotationSpeed * Time.deltaTime);
                if (delta > 0f)
                {
                    angle += d;
                    delta -= d;
                }
                else
                {
                    angle -= d;
                    delta += d;
                }
                transformToRotate.localRotation = Quaternion.Euler(0f, angle, 0f);
            }
            yield return null;
        }
        transformToRotate.localRotation = Quaternion.Euler(0, fixedAngle, 0);
        yield return null;
    }

    /// <summary>
    /// Enables and disables the nitro indicator after scroll completing.
    /// Starts scrolling coroutine if needed.
    /// </summary>
    /// <param name="enable"></param>
    public void EnableNitro(bool enable)
    {
        if (nitro == null) return;
        nitroTargetPosition = enable ? nitroInitPosition : nitroInitPosition + nitroOffset;
        // A running coroutine picks up the new target, so a second one is not started.
        if (!nitroCoroutineStarted)
        {
            StartCoroutine(NitroCoroutine());
        }
    }

    /// <summary>
    /// Nitro scrolling coroutine.
    /// </summary>
    /// <returns></returns>
    private IEnumerator NitroCoroutine()
    {
        nitroCoroutineStarted = true;
        // Exact equality is reached because GoTo is expected to stop on the target.
        while (nitro.position != nitroTargetPosition)
        {
            if (!GameManager.Paused)
            {
                Vector3 pos = nitro.position;
                float speed = nitroSpeed * Time.deltaTime;
                pos.x = Mathfx.GoTo(pos.x, nitroTargetPosition.x, speed);
                pos.y = Mathfx.GoTo(pos.y, nitroTargetPosition.y, speed);
                pos.z = Mathfx.GoTo(pos.z, nitroTargetPosition.z, speed);
                nitro.position = pos;
            }
            yield return null;
        }
        nitroCoroutineStarted = false; 
        yield return null;
    }

    #region Touch

    public bool BeginTouch(MyTouch touch)
    {
        // Touches are declined only during autorotation when no scroll runs.
        if (!allowRotations && !scrolling)
        {
            return false;
        }
        return true;
    }

    public void ContinueTouch(MyTouch touch)
    {
        if (allowRotations)
        {
            // Dragging right turns the car toward negative yaw.
            transformToRotate.Rotate(0f, -touch.deltaPosition.x * rotationSpeed, 0f);
        }
    }

    public void EndTouch(MyTouch touch)
    {
    }

    public ListenerPriority Priority
    {
        get { return ListenerPriority.Low; }
    }

    #endregion
}
