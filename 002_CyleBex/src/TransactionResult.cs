/*
 * States of a transaction; Ongoing is zero and the default, followed by Successful and Failed.
 */
using UnityEngine;

public enum TransactionResult {
    Ongoing,
    Successful,
    Failed
}
