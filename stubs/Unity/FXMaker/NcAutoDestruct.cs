// Stand-in for FXMaker's NcAutoDestruct: destroys its object m_fLifeTime seconds after it starts (0: never).
using UnityEngine;

public class NcAutoDestruct : MonoBehaviour
{
    public float m_fLifeTime;

    float age;

    void Update()
    {
        age += Time.deltaTime;
        if (m_fLifeTime > 0f && age >= m_fLifeTime) Destroy(gameObject);
    }
}
