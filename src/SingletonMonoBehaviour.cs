/*
 * Gives each subclass T a static Instance that is found by searching the scene for an object of
 * type T on first use and cached afterwards. Awake calls CheckInstance, which keeps the component
 * that Instance resolves to and destroys any other copy.
 */
using UnityEngine;

/// <summary>
/// クラスfooの内部でSingleton<foo>クラスを継承することによって、クラスfooがシングルトンだということを示せる
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// singletonのinstanceを取得するプロパティ
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            else
            {
                // The search runs only while nothing is cached; a null result logs an error and is
                // returned, and the next access searches again.
                instance = (T)FindObjectOfType(typeof(T));
                if (instance != null)
                {
                    return instance;
                }
                else
                {
                    Debug.LogError(typeof(T) + "is nothing");
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// singleton型のオブジェクト
    /// </summary>
    private static T instance;

    protected virtual void Awake()
    {
        CheckInstance();
    }

    //継承先のAwakeでCheckInstance()は、毎回呼び出さなければならないのを防ぐため
    protected bool CheckInstance()
    {
        if (this == Instance)
        {
            return true;
        }
        // Destroy removes only this component, not its GameObject.
        Destroy(this);
        return false;
    }

}
