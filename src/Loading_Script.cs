using UnityEngine;
using UnityEngine.UI;

public class Loading_Script : MonoBehaviour
{
    public static Loading_Script Instance;
     public Image cooldown;
     public bool coolingDown;
     public float waitTime = 3f;

    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (coolingDown == true)
        {
            
            // Adds 1/waitTime of the bar per second, so with waitTime 3 a 60 fps frame adds about
            // 0.0056 and the bar fills in about three seconds.
            cooldown.fillAmount += 1 / waitTime * Time.deltaTime;

            // Image clamps fillAmount to 0..1, so overshoot lands exactly on 1 and this equality
            // check is reached.
            if (cooldown.fillAmount == 1)
            {
                
                coolingDown = false;
                waitTime = 3f;
            }


        }
    }
}
