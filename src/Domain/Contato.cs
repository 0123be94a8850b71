/*
 * Model for a contact or bug-report form, validated through DataAnnotations attributes. Name,
 * Cartorio, Email and Descricao are required. Telefone is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace AssinadorDigital.Domain
{
    class Contato
    {
        /// <summary>
        /// The pattern allows only letters, accented Portuguese and Spanish letters, and spaces, so
        /// digits and punctuation fail.
        /// </summary>
        [Required(ErrorMessage = "O nome completo é obrigatório.")]
        [RegularExpression(@"^[A-Za-záàâãéèêíïóôõöúçñÁÀÂÃÉÈÍÏÓÔÕÖÚÇÑ ]+$", ErrorMessage = "Números e caracteres especiais não são permitidos no nome.")]
        [Display(Name = "Nome Completo", Description = "Nome e Sobrenome.")]
        public string Nome { get; set; }

        [Required(ErrorMessage = "O cartório é obrigatório.")]
        [Display(Name = "Cartório", Description = "Nome e Distrito do Cartório.")]
        [RegularExpression(@"^[A-Za-záàâãéèêíïóôõöúçñÁÀÂÃÉÈÍÏÓÔÕÖÚÇÑ ]+$", ErrorMessage = "Números e caracteres especiais não são permitidos no campo do cartório.")]
        public string Cartorio { get; set; }

        [Required(ErrorMessage = "O e-mail é obrigatório.")]
        [StringLength(100, MinimumLength = 5, ErrorMessage = "O E-mail deve ter no mínimo 5 e no máximo 100 caracteres.")]
        [RegularExpression(@"[\w\.-]+(\w-]*)?@([\w-]+\.)+[\w-]+", ErrorMessage = "E-mail inválido.")]
        public string Email { get; set; }

        /// <summary>
        /// StringLength treats null as valid, so the phone may be omitted, but a given value must
        /// have 13 or 14 characters.
        /// </summary>
        [StringLength(14, MinimumLength = 13, ErrorMessage = "O telefone deve ter entre 13 à 14 caracteres.")]
        public string Telefone { get; set; }

        [Required(ErrorMessage = "A descrição do bug é obrigatória.")]
        public string Descricao { get; set; }
    }
}
