/*
 * Unity component exposing an Inspector-assignable texture; its three methods have empty bodies.
 */
using UnityEngine;

public class PrefabTest : MonoBehaviour
{
    public Texture BodyTexture;
    private void Start() {
    }

    private void Update() {
    }

    public void _Test(){
    }


}
