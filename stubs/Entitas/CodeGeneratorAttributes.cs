// Replacement for the Entitas ECS library: the attributes that told its code generator which pool a
// component belongs to and that a component exists on one entity only.
using System;

namespace Entitas.CodeGenerator {
    public class PoolAttribute : Attribute {
        public PoolAttribute(string name) {
        }
    }

    public class SingleEntityAttribute : Attribute {
    }
}
