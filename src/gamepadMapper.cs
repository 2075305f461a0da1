/*
 * Walks the player through assigning gamepad buttons to the slots of
 * gamepadBridge.buttonsKeyCodes, one slot at a time. enable resets the slot index and starts the
 * configurerOnline coroutine; Update then polls joystick button releases through listenToGamepad
 * while configuringKey is true. A release stores that KeyCode in the current slot, and keyMapped
 * clears configuringKey. Clearing it lets the coroutine show green for two seconds, advance the
 * index, move the red highlighter to the next button and set configuringKey again, so the flag is
 * the handshake between the polling side and the coroutine.
 */
using System.Collections;
using UnityEngine;



public class gamepadMapper : MonoBehaviour {


    /// <summary>
    /// Its buttonsKeyCodes array receives the mapped KeyCodes, indexed by keyToConfigure.
    /// </summary>
    public controllerGamepadBridge gamepadBridge;

    public GameObject elements;
    /// <summary>
    /// One marker position per slot; its length, not that of buttonsKeyCodes, decides where
    /// keyToConfigure wraps back to 0.
    /// </summary>
    public Transform[] buttonsHighligterTransform;
    public tk2dTextMesh msgMesh, btnMesh;
    public tk2dSprite highlighter;

    /// <summary>
    /// True while a button release is awaited; keyMapped clears it and the coroutine sets it again
    /// once it has advanced.
    /// </summary>
    public bool configuringKey;
    public int keyToConfigure;

    public Color redColor, greenColor;


    void Awake() {
        // Starts hidden, with the idle label and flags, before any frame runs.
        close();
    }


    public void open() {
        enable();
    }


    public void close() {
        disable();
    }


    public void toggle() {
        if (elements.activeSelf) {
            close();
        } else {
            open();
        }
    }


    void enable() {
        btnMesh.text = "Configuring gamepad...";
        elements.SetActive(true);
        configuringKey = true;
        keyToConfigure = 0;
        // Started by name so that StopCoroutine with the same string in disable can stop it.
        StartCoroutine("configurerOnline");
    }


    void disable() {
        btnMesh.text = "Configure gamepad";
        // Stopping here means a pending two-second wait cannot re-arm configuringKey after the
        // panel is closed.
        StopCoroutine("configurerOnline");
        configuringKey = false;
        elements.SetActive(false);
    }





    IEnumerator configurerOnline() {

        while (true) {

            while (configuringKey) {
                yield return null;
            }

            highlighter.color = greenColor;
            // The green highlight stays for two seconds; Update ignores the gamepad meanwhile
            // because configuringKey is false.
            yield return new WaitForSeconds(2);

            
            msgMesh.text = "press the button higligted with \nred on your gamepad";

            keyToConfigure++;

            // Wraps after the last marker: with four transforms, index 3 becomes 4 and then 0, so
            // configuration keeps cycling until the panel is closed.
            if (keyToConfigure >= buttonsHighligterTransform.Length) {
                keyToConfigure = 0;
            }


            highlighter.transform.position = buttonsHighligterTransform[keyToConfigure].position;
            highlighter.color = redColor;
            // Re-arming only after the highlighter has moved means the next release is stored in
            // the newly shown slot.
            configuringKey = true;

            yield return null;
        }

    }


    void Update() {
        
        // The length check keeps the write in listenToGamepad inside the bridge array, because
        // keyToConfigure is bounded only by the highlighter array.
        if ( configuringKey && keyToConfigure < gamepadBridge.buttonsKeyCodes.Length) {
            listenToGamepad();
        }

    }



    void listenToGamepad() {

        // Each check is independent and reacts to release, not press; if several buttons come up
        // in the same frame, each writes the same slot and the last one in this order is kept.
        if (Input.GetKeyUp(KeyCode.JoystickButton0)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton0;
            keyMapped ("JoystickButton0");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton1)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton1;
            keyMapped ("JoystickButton1");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton2)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton2;
            keyMapped ("JoystickButton2");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton3)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton3;
            keyMapped ("JoystickButton3");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton4)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton4;
            keyMapped ("JoystickButton4");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton4)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton4;
            keyMapped ("JoystickButton4");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton5)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton5;
            keyMapped ("JoystickButton5");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton6)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton6;
            keyMapped ("JoystickButton6");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton7)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton7;
            keyMapped ("JoystickButton7");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton8)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton8;
            keyMapped ("JoystickButton8");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton9)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton9;
            keyMapped ("JoystickButton9");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton10)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton10;
            keyMapped ("JoystickButton10");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton11)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton11;
            keyMapped ("JoystickButton11");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton12)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton12;
            keyMapped ("JoystickButton12");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton13)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton13;
            keyMapped ("JoystickButton13");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton14)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton14;
            keyMapped ("JoystickButton14");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton15)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton15;
            keyMapped ("JoystickButton15");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton16)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton16;
            keyMapped ("JoystickButton16");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton17)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton17;
            keyMapped ("JoystickButton17");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton18)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton18;
            keyMapped ("JoystickButton18");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton19)) {
            gamepadBridge.buttonsKeyCodes[keyToConfigure] = KeyCode.JoystickButton19;
            keyMapped ("JoystickButton19");
        }
    }



    public void keyMapped(string whoWasMapped) {

        // keyToConfigure is still the slot just written; the coroutine advances it only after
        // configuringKey is cleared below.
        print("button " + keyToConfigure.ToString() + " mapped to " + whoWasMapped);
        
        msgMesh.text = "Successfully mapped!";

        configuringKey = false;
    }



}
