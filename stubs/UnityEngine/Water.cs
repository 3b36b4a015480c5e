// Stand-in for the engine's Standard Assets water script: nothing to draw, so only a behaviour to turn off.
public class Water : UnityEngine.MonoBehaviour { }
