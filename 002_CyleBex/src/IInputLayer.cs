/*
 * Contract for an input layer that answers, from a list of touches, with a yes-or-no result.
 */
using System.Collections.Generic;

public interface IInputLayer
{
    bool should_continue_processing(List<TouchResult> touches);
}
