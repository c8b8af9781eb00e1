/*
 * Callback types: one parameterless, one handed the TinyPngThread it concerns.
 */
using UnityEngine;

namespace ObmeMex.TinyPNG
{
    public delegate void TinyPNGCallback();
    public delegate void TinyPNGThreadCallback(TinyPngThread thread);
}
