/*
 * Routes touches and key presses to listener objects in priority order. Init gathers the listeners
 * found in the scene, merges in any registered earlier, sorts them and starts a per-frame
 * coroutine on the given MonoBehaviour. Each frame, a beginning touch goes to the first listener
 * whose BeginTouch accepts it, and that listener owns the touch id until the touch ends. Touches
 * no listener holds are exposed through Touches. In the editor, mouse buttons also emulate one
 * touch. Each key event stops at the first listener that returns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputManager
{
    /// <summary>
    /// Holds listeners registered before Init builds touchListeners; Init also uses it as scratch
    /// space while building the array.
    /// </summary>
    private List<ITouchListener>	tempTouchListeners = new List<ITouchListener>();
    /// <summary>
    /// Sorted by TouchListenerComparer and null until Init runs; Register uses that null to tell
    /// the two phases apart.
    /// </summary>
    private ITouchListener[]		touchListeners = null;
    /// <summary>
    /// Current frame's touches that no listener accepted or owns; the list is cleared at the start
    /// of each frame.
    /// </summary>
    private List<MyTouch>			myTouches = new List<MyTouch>();
    /// <summary>
    /// Maps a touch id to the listener that accepted its Began phase, so that later phases of that
    /// touch reach only that listener.
    /// </summary>
    private Dictionary<int, ITouchListener> touchOwners = new Dictionary<int, ITouchListener>();

    private List<IKeyListener>	tempKeyListeners = new List<IKeyListener>();
    private IKeyListener[]		keyListeners = null;
    /// <summary>
    /// keys is refilled by CheckKeys each frame and sent through KeyPressed; keysDown and keysUp
    /// are sent through KeyHold with true and false.
    /// </summary>
    private List<MyKey>			keys = new List<MyKey>();
    private List<MyKey>			keysDown = new List<MyKey>();
    private List<MyKey>			keysUp = new List<MyKey>();

    /// <summary>
    /// Ids given to the mouse-emulated touch, chosen by which button is held.
    /// </summary>
    public const int			MOUSE_LEFT_BUTTON = 314;
    public const int			MOUSE_RIGHT_BUTTON = 271;

    /// <summary>
    /// Mouse state carried between editor frames: whether a button was down, the last position used
    /// for deltas, the emulated touch id, and the listener that accepted it.
    /// </summary>
    private bool				mousePressed;
    private Vector3				lastMousePos;
    private int					mouseButton;
    private ITouchListener		mouseListener;

    /// <summary>
    /// When true, new touches and new mouse presses are not offered to listeners, while touches
    /// that are already owned keep receiving updates.
    /// </summary>
    public bool pauseInput = false;

    TouchListenerComparer touchListenerComparer = new TouchListenerComparer();
    KeyListenerComparer keyListenerComparer = new KeyListenerComparer();

    //dodaje wszystkie typu w danej tablicy, nastepnie sortuje po priorytecie
    //koniecznie do posortowania, zeby wiedziec kto ma priorytet aktywacji przy dotknieciu ekranu
    private void InitListeners<T,C>(ref T[] listeners, ref List<T> tempListeners, C comparer) where T : class where C: IComparer<T>
    {
        Object[] results = SearchUtils.FindScriptsOfType(typeof(T));
        for(int i = 0; i < results.Length; i++)
        {
            T result = results[i] as T;
            // Skips listeners that an early Register call already queued, so none of them appears
            // twice.
            if(!tempListeners.Contains(result))
            {
                tempListeners.Add(result);
            }
        }
        
		// Sorting sets who gets the first chance at a touch or key; List.Sort is not stable, so
		// listeners with equal priority have no fixed order.
		tempListeners.Sort(comparer);
		listeners = tempListeners.ToArray();
        // Emptied because, from here on, listeners live only in the array.
        tempListeners.Clear();
    }

    //metoda wywolywana w Awake obiektu, ktory ma InputManagera,
    public void Init(MonoBehaviour parent)
    {
        // Listener arrays are built before the coroutine starts because its loops iterate them.
        InitListeners(ref touchListeners, ref tempTouchListeners, touchListenerComparer);
        InitListeners(ref keyListeners, ref tempKeyListeners, keyListenerComparer);

        // The coroutine runs on parent and stops if parent is destroyed or its GameObject is
        // deactivated.
        if(Application.isEditor)
            parent.StartCoroutine(EditorUpdateInputCoroutine());
        else
            parent.StartCoroutine(UpdateInputCoroutine());
    }

    //dodaje nowy obiekt odbierajacy dotkniecia ekranu
    private void Register<T,C>(T listener, ref T[] listeners, ref List<T> tempListeners, C comparer) where C: IComparer<T>
    {
        // Before Init the array is null, so the listener is only queued; Init later merges and
        // sorts it along with the scanned listeners.
        if(listeners == null)
        {
            if(!tempListeners.Contains(listener))
                tempListeners.Add(listener);
            return;
        }

        // A listener that is already present is ignored, so registering it twice has no effect.
        if(System.Array.IndexOf(listeners, listener) != -1) return;

        // Grows the array by one and re-sorts it; for example, 3 listeners become 4, with the new
        // one appended at index 3 before sorting.
        T[] temp = listeners;
        listeners = new T[listeners.Length + 1];
        temp.CopyTo(listeners, 0);
        listeners[temp.Length] = listener;

        System.Array.Sort(listeners, comparer);
    }

    public void Register(ITouchListener listener)
    {
        Register(listener,  ref touchListeners, ref tempTouchListeners, touchListenerComparer);
    }

    public void Register(IKeyListener listener)
    {
        Register(listener, ref keyListeners, ref tempKeyListeners, keyListenerComparer);
    }

    private void Remove<T>(T listener, ref T[] listeners)
    {
        // Before Init there is no array, so the call returns without doing anything.
        if(listeners == null) return;

        int id = System.Array.IndexOf(listeners, listener);
        if(id == -1) return;
        T[] temp = listeners;
        // Copies every entry except index id, keeping their order, so the array stays sorted
        // without a re-sort; for example, removing index 1 of [a,b,c] gives [a,c].
        listeners = new T[listeners.Length-1];

        int t=0;
        for(int i = 0; i < temp.Length; ++i)
        {
            if(i == id) continue;

            listeners[t++] = temp[i];
        }
    }

    public void Remove(ITouchListener listener)
    {
        Remove(listener, ref touchListeners);
    }

    public void Remove(IKeyListener listener)
    {
        Remove(listener, ref keyListeners);
    }

    IEnumerator UpdateInputCoroutine()
    {
        while(true)
        {
            // Touches is rebuilt every frame, so callers see only this frame's unclaimed touches.
            myTouches.Clear();

            for(int i = 0; i < Input.touchCount; i++)
            {
                MyTouch touch = new MyTouch(Input.GetTouch(i));

                bool processed = false;
                if(touch.phase == TouchPhase.Began && !pauseInput)
                {
                    // Listeners are tried in priority order; the first whose BeginTouch returns
                    // true takes the touch, and later listeners never see it.
                    foreach(ITouchListener listener in touchListeners)
                    {
                        if( listener.BeginTouch(touch) )
                        {
                            // If the id is still owned from an earlier touch, that owner first
                            // receives a Canceled copy before the id changes hands.
                            if(touchOwners.ContainsKey(touch.id) == true)
                            {
                                MyTouch touchEnd = touch.Clone();
                                touchEnd.phase = TouchPhase.Canceled;
                                touchOwners[touchEnd.id].EndTouch(touchEnd);
                                touchOwners.Remove(touchEnd.id);
                               
                            }
                            touchOwners.Add(touch.id, listener);
                            processed = true;
                            break;
                        }
                    }
                }
                else if(touchOwners.ContainsKey(touch.id))
                {
                    if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        touchOwners[touch.id].ContinueTouch(touch);
                    }
                    else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        // Ended and Canceled release ownership, freeing the id for the next Began.
                        touchOwners[touch.id].EndTouch(touch);
                        touchOwners.Remove(touch.id);
                    }
                    // Owned touches count as processed in every phase, so they never appear in
                    // Touches.
                    processed = true;
                }

                if(!processed)
                {
                    myTouches.Add(touch);
                }
            }
            // Keys are dispatched after touches, and then the coroutine waits one frame.
            UpdateKeys();
            yield return null;
        }
    }

    /// <summary>
    /// Same as UpdateInputCoroutine, plus mouse emulation of a single touch.
    /// </summary>
    IEnumerator EditorUpdateInputCoroutine()
    {
        while(true)
        {
            myTouches.Clear();

            for(int i=0; i < Input.touchCount; i++)
            {
                MyTouch touch = new MyTouch(Input.GetTouch(i));

                bool processed = false;
                if(touch.phase == TouchPhase.Began && !pauseInput)
                {
                    foreach(ITouchListener listener in touchListeners)
                    {
                        if( listener.BeginTouch(touch) )
                        {
                            if(touchOwners.ContainsKey(touch.id) == true)
                            {
                                MyTouch touchEnd = touch.Clone();
                                touchEnd.phase = TouchPhase.Canceled;
                                touchOwners[touchEnd.id].EndTouch(touchEnd);
                                touchOwners.Remove(touchEnd.id);
                            }
                            touchOwners.Add(touch.id, listener);
                            processed = true;
                            break;
                        }
                    }
                }
                else if(touchOwners.ContainsKey(touch.id))
                {
                    if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        touchOwners[touch.id].ContinueTouch(touch);
                    }
                    else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        touchOwners[touch.id].EndTouch(touch);
                        touchOwners.Remove(touch.id);
                    }
                    processed = true;
                }

                if(!processed)
                {
                    myTouches.Add(touch);
                }
            }

            //symulowanie myszkami dotkniec ekranu na PC
            if(Input.GetButton("Fire1")  || Input.GetButton("Fire2"))
            {
                // If both buttons are held, Fire1 wins and its id becomes MOUSE_LEFT_BUTTON;
                // otherwise the id is MOUSE_RIGHT_BUTTON.
                MyTouch touch = new MyTouch(Input.mousePosition, Input.GetButton("Fire1")  ? MOUSE_LEFT_BUTTON : MOUSE_RIGHT_BUTTON);
                // Only the first frame of a press, and only when input is not paused, offers the
                // touch to listeners; the listener that accepts it is kept in mouseListener.
                if(!mousePressed && !pauseInput)
                {
                    lastMousePos = Input.mousePosition;
                    mouseButton = touch.id;

                    foreach(ITouchListener listener in touchListeners)
                    {
                        if(listener.BeginTouch(touch))
                        {
                            mouseListener = listener;
                            break;
                        }
                    }
                }
                mousePressed = true;
                if(mouseListener != null)
                {
                    // Every held frame goes to that listener as a Moved touch. Its delta is zero
                    // on the first frame. y is negated, so moving the mouse up gives a negative
                    // delta.y.
                    touch.phase = TouchPhase.Moved;
                    touch.deltaPosition = Input.mousePosition - lastMousePos;
                    touch.deltaPosition.y = -touch.deltaPosition.y;
                    lastMousePos = Input.mousePosition;
                    mouseListener.ContinueTouch(touch);
                }
            }
            else
            {
                // Runs every frame while no button is held, but EndTouch is sent only once because
                // mouseListener is cleared afterwards. The emulated touch never enters touchOwners
                // or Touches.
                MyTouch touch = new MyTouch(Input.mousePosition, mouseButton, TouchPhase.Ended);
                touch.deltaPosition = Input.mousePosition - lastMousePos;
                touch.deltaPosition.y = -touch.deltaPosition.y;
                mousePressed = false;
                if(mouseListener != null)
                {
                    mouseListener.EndTouch(touch);
                    mouseListener = null;
                }
            }

            UpdateKeys();
            yield return null;
        }
    }

    /// <summary>
    /// Every key maps to MyKeyFunction.Custom.
    /// </summary>
    MyKeyFunction GetKeyFunction(MyKey key)
    {
        return MyKeyFunction.Custom;
    }

    //UWAGA: uzaleznienie od klawiatury
    void UpdateKeys()
    {
        //uzupelnianie tablicy klawiatury
        CheckKeys();

        //przesylanie info o kliknieciu w dol, ale tylko do 1
        foreach(MyKey key in keys)
        {
            MyKeyFunction keyFunction = this.GetKeyFunction(key);
            // Listeners are tried in priority order, and the first that returns true stops
            // delivery of this key.
            foreach(IKeyListener listener in keyListeners)
            {
                if(listener.KeyPressed(key, keyFunction))
                    break;
            }
        }

        //przesylanie info o klikniecia weigth, ale tylko do 1
        foreach(MyKey key in keysDown)
        {
            MyKeyFunction keyFunction = this.GetKeyFunction(key);
            // Held and released keys go through KeyHold with true or false, again stopping at the
            // first listener that returns true.
            foreach(IKeyListener listener in keyListeners)
            {
                if(listener.KeyHold(key, true, keyFunction))
                    break;
            }
        }

        //przesylanie info o puszczeniu, ale tylko do 1
        foreach(MyKey key in keysUp)
        {
            MyKeyFunction keyFunction = this.GetKeyFunction(key);
            foreach(IKeyListener listener in keyListeners)
            {
                if(listener.KeyHold(key, false, keyFunction))
                    break;
            }
        }
    }

    //wypelnia tablice klawiatury z tablicami klas
    void CheckKeys()
    {
        // Rebuilt each frame; pressing Escape adds both Escape and Any, because anyKeyDown is also
        // true on that frame.
        keys.Clear();

        //sprawdza wcisniecie ESC
        if(Input.GetKeyDown(KeyCode.Escape))
            keys.Add(MyKey.Escape);

        //sprawdza czy jakis klawisz zostal wcisniety
        if(Input.anyKeyDown)
            keys.Add(MyKey.Any);
    }

    //ustawia weigth na wcisniety
    void SetKeyDown(MyKey key)
    {
        // Moves the key from the released set to the held set; Add does not check for an existing
        // entry.
        keysUp.Remove(key);
        keysDown.Add(key);
    }

    //zeruje tablice obiektow dla dotkniec
    public void Reset()
    {
        // Clears ownership only: owners get no EndTouch, and the listener arrays and mouse state
        // are kept.
        if(touchOwners != null)
        {
            touchOwners.Clear();
        }
    }

    public List<MyTouch> Touches {
        // Returns the live list, which is cleared and refilled at the start of the next frame.
        get { return myTouches; }
    }

    public ITouchListener[] TouchListeners
    {
        // Null until Init has run.
        get { return touchListeners;}
    }
}
