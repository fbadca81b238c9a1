/*
 * Adds no members; the label uses UITextWindowOption behavior under its own type.
 */
using UI.TextWindowExtention.Option;
using UnityEngine;

namespace UI
{
    public class UITextWindowLabel : UITextWindowOption
    {

    }
}
