using UnityEngine;

public class MUVoiceManager
{
}
