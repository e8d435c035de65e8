using UnityEngine;

/// <summary>
/// Called by ButtonBaseScript with the clicked button.
/// </summary>
public delegate void ButtonBaseCallback (GameObject go);
