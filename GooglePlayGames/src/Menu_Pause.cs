/*
 * Pause menu that adds nothing to the Menu base class.
 */
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

public class Menu_Pause : Menu
{

}
