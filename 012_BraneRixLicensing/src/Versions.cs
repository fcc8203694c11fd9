using System;

namespace BraneRix.Licensing
{
  public class Versions
  {
    Version from;
    Version upTo;

    public Versions( Versions src )
    {
      Initialize( src.from, src.upTo );
    }

    public Versions()
    {
      Initialize( Empty, Empty );
    }

    private void Initialize( Version from, Version upTo )
    {
      this.from = from;
      this.upTo = upTo;
    }

    public bool IsEmpty {
      get {
        return ( from.CompareTo( Empty ) == 0 && upTo.CompareTo( Empty ) == 0 );
      }
    }

    public bool Validate( Version version )
    {
      bool invalid =
        ( from.CompareTo( Empty ) != 0 && from.CompareTo( version ) > 0 ||
          upTo.CompareTo( Empty ) != 0 && !( upTo.CompareTo( version ) > 0 )
        );

      return !invalid;
    }

    public Version From {
      get {
        return from;
      }
      set {
        from = value;
      }
    }

    public Version UpTo {
      get {
        return upTo;
      }
      set {
        upTo = value;
      }
    }

    public Version Empty {
      get {
        return new Version( 0, 0, 0, 0 );
      }
    }
  }
}
