/*
 * Immutable description of one schema column: its storage type, whether it takes part in match
 * conditions and whether an index is created for it.
 */
namespace Lorvitor.ComponentModel
{
    public class FieldIdentifier
  {
    private readonly FieldType _type;
    private readonly bool _isIdentifier;
    private readonly bool _isIndexed;

    public FieldType Type => _type;

    public bool IsIdentifier => _isIdentifier;

    public bool IsIndexed => _isIndexed;

    public FieldIdentifier(FieldType type, bool isIdentifier, bool isIndexed)
    {
      _type = type;
      _isIdentifier = isIdentifier;
      _isIndexed = isIndexed;
    }
  }
}
