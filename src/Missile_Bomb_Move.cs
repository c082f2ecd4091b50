/*
 * Steers a homing projectile toward a position read from PlayMaker global variables each frame. It
 * turns gradually while off heading, accelerates once aligned, and destroys itself on arrival.
 * Start fixes the target once: levels 0, 5, 10 and so on, or a spawn at positive z, aim at
 * "PlayerPos"; otherwise "EnemyPos".
 */
using UnityEngine;

public class Missile_Bomb_Move : MonoBehaviour
{
    public float m_speed = 1f;
    public float m_RotSpeed = 10.0f;
    public float acceleration = 5.0f;

    public Vector3 m_TargetPos;

    public bool isArravel;

    bool atEnemyArea;


    // Start is called before the first frame update
    void Start()
    {

        // Build index minus 2, e.g. scene 7 gives 5, which divides by 5.
        int _currentLevel = Application.loadedLevel - 2;

        if (_currentLevel % 5 == 0)
        {
            atEnemyArea = true;
        }
        else if (this.transform.position.z > 0)
        {
            atEnemyArea = true;
        }
        else
            atEnemyArea = false;
        
        Debug.Log("_currentLevel" + _currentLevel);
    }

    // Update is called once per frame
    void Update()
    {
        
            if (atEnemyArea)
            {
                // Re-read every frame, so the missile follows a moving target.
                m_TargetPos = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmVector3("PlayerPos").Value;
            }
            else if (!atEnemyArea)
            {
                m_TargetPos = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmVector3("EnemyPos").Value;
            }
            


            Vector3 dir = (m_TargetPos - this.transform.position).normalized;

            float ang = Vector3.Angle(this.transform.forward, dir);

            // Dividing the slerp step by this turns about m_RotSpeed degrees per second. Example:
            // 90° at m_RotSpeed 10 gives 9, so a 0.02 s frame moves 0.02/9 of 90°, 0.2°.
            float angValue = ang / m_RotSpeed;



            if (angValue > 0.1f || angValue < -0.1f)
            {
                this.transform.forward = (Vector3.Slerp(this.transform.forward, dir, (Time.deltaTime / angValue))).normalized;
            }
            else
            {
                // Speed grows only while within 0.1 × m_RotSpeed degrees of the target direction
                // (1° at 10), and it never drops back.
                m_speed = m_speed + acceleration * Time.deltaTime;
                this.transform.forward = Vector3.Slerp(this.transform.forward, dir, 1).normalized;
            }


            // A step never goes past the target, so a fast missile still lands in the window below.
            this.transform.position = this.transform.position + this.transform.forward * Mathf.Min(m_speed * Time.deltaTime, (m_TargetPos - this.transform.position).magnitude);

            // Arrival compares x and z rounded to 0.1 units and ignores height.
            if (Mathf.Round(this.transform.position.x * 10) == Mathf.Round(m_TargetPos.x * 10) && Mathf.Round(this.transform.position.z * 10) == Mathf.Round(m_TargetPos.z * 10))
            {
                // Set before Destroy, which takes effect only at the end of the frame.
                isArravel = true;
                Destroy(this.gameObject);
                Debug.Log("isArravel" + isArravel);
            }

        
        
    }
}
