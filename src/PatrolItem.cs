/*
 * The patrol widget, which adds nothing to ObjectItem's info and enable handling.
 */
using UnityEngine;

public class PatrolItem : ObjectItem {
}
