/*
 * Declares four attributes: two empty markers and two that each keep one readonly string given to
 * their constructor.
 */
using System;

namespace MadLevelManager.Backend
{
  public class Required : Attribute { }

  public class Optional : Attribute { }

  public class DisplayedName : Attribute {
    public readonly string name;

    public DisplayedName(string name) {
      this.name = name;
    }
  }

  public class HelpURL : Attribute {
    public readonly string url;

    public HelpURL(string url) {
      this.url = url;
    }
  }
}
